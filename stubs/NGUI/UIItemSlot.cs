// Stand-in for NGUI's example UIItemSlot and UIItemStorage: a click swaps the slot's item with the carried one;
// each frame the slot's label shows the name of the item it holds.
using UnityEngine;
using System.Collections.Generic;

public abstract class UIItemSlot : MonoBehaviour {
	public static InvGameItem carried;	// the item "in hand", shared by all slots
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace (InvGameItem item);

	protected void OnClick () { carried = Replace(carried); }
	void Update () { if (label != null) label.text = observedItem != null ? observedItem.name : ""; }
}

public class UIItemStorage : MonoBehaviour {
	public int maxItemCount = 8;
	public List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem (int slot) { return slot >= 0 && slot < items.Count ? items[slot] : null; }

	// Stores item at slot and returns what was there; a slot outside 0..maxItemCount-1 hands the item back.
	public InvGameItem Replace (int slot, InvGameItem item) {
		if (slot < 0 || slot >= maxItemCount) return item;
		while (items.Count <= slot) items.Add(null);
		InvGameItem prev = items[slot];
		items[slot] = item;
		return prev;
	}
}
