using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks and equips a random item from the item database.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Get the list of all inventory items
		List<InvBaseItem> list = InvDatabase.list[0].items;
		// Only the first database's items are used. An empty list equips nothing.
		if (list.Count == 0) return;

		// Generate a random item level and quality
		int numQualities = 12;

		// Pick a random item
		int index = Random.Range(0, list.Count);
		InvBaseItem bi = list[index];
		InvGameItem item = new InvGameItem(index, bi);
		// Random.Range excludes its int maximum, so quality falls in 0..11.
		item.quality = (InvGameItem.Quality)Random.Range(0, numQualities);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		// Equip this item
		equipment.Equip(item);
	}
}
