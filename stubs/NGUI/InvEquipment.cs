// Stand-in for NGUI's example InvEquipment: one item per slot, shown by the InvAttachmentPoints under this object.
using UnityEngine;

public class InvEquipment : MonoBehaviour {
	InvGameItem[] mItems = new InvGameItem[8];	// indexed by InvBaseItem.Slot

	public InvGameItem Equip (InvGameItem item) {
		if (item == null || item.baseItem == null) return item;
		return Replace(item.baseItem.slot, item);
	}

	// Puts item (or null) in the slot and returns the previous one; an item of another slot is handed back.
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item) {
		if (slot == InvBaseItem.Slot.None || (item != null && (item.baseItem == null || item.baseItem.slot != slot))) return item;
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		Attach(transform, slot, item != null ? item.baseItem.attachment : null);
		return prev;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot) { return mItems[(int)slot]; }

	static void Attach (Transform t, InvBaseItem.Slot slot, GameObject prefab) {
		foreach (InvAttachmentPoint ap in t.GetComponents<InvAttachmentPoint>())
			if (ap.slot == slot) ap.Attach(prefab);
		for (int i = 0; i < t.childCount; ++i) Attach(t.GetChild(i), slot, prefab);
	}
}
