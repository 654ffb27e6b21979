// Example: the inventory stand-in driven by src/ EquipItems, EquipRandomItem, UIEquipmentSlot, UIStorageSlot and InvAttachmentPoint.
using UnityEngine;
using Slot = InvBaseItem.Slot;

static class Program {
	/// <summary>
	/// Set by Build while the scene loads and read afterwards by Main, Click and Show; they stay
	/// null until LoadScene has run Build.
	/// </summary>
	static GameObject hero, randomButton, weaponSlot, storageSlot;

	static void Main () {
		// Registering only stores Build under the name, and the objects appear when the next line
		// loads that name.
		Engine.RegisterScene("Inventory", Build);
		Engine.LoadScene("Inventory");
		// Seeding before the first Step fixes Unity's random sequence, so any rolls made from that
		// frame on come out the same on every run.
		Random.seed = 7;
		Engine.Step();
		// The printed flag is True when the hero no longer has an EquipItems component after one
		// frame.
		Show("EquipItems.Start ran (EquipItems removed: " + (hero.GetComponent<EquipItems>() == null) + ")");
		// Each Click runs a frame and then prints, so the slot labels, the carried item and the
		// attachments can be compared after every step.
		Click(randomButton, "EquipRandomItem clicked");
		Click(weaponSlot, "weapon slot clicked: item picked up");
		Click(storageSlot, "storage slot clicked: item stored");
		Click(storageSlot, "storage slot clicked: item picked up");
		Click(weaponSlot, "weapon slot clicked: item equipped again");
	}

	static void Build () {
		InvDatabase db = new GameObject("Database").AddComponent<InvDatabase>();
		db.databaseID = 1;
		string[] names = { "Sword", "Axe", "Shield", "Boots" };
		Slot[] slots = { Slot.Weapon, Slot.Weapon, Slot.Shield, Slot.Boots };
		for (int i = 0; i < names.Length; ++i) {
			GameObject prefab = new GameObject(names[i]);
			Engine.MakePrefab(prefab);
			// Index i doubles as id16 (Sword 0, Axe 1, Shield 2, Boots 3), and with databaseID 1
			// the full IDs run from 65536 to 65539; each item gets its own prefab as attachment.
			db.items.Add(new InvBaseItem { id16 = i, name = names[i], slot = slots[i], minItemLevel = 1, maxItemLevel = 10, attachment = prefab });
		}
		hero = new GameObject("Hero");
		// InvEquipment.Replace searches this object and all of its descendants for
		// InvAttachmentPoints, which is why Point parents each point under the hero.
		InvEquipment eq = hero.AddComponent<InvEquipment>();
		Point("RightHand", Slot.Weapon);
		Point("LeftHand", Slot.Shield);
		Point("Feet", Slot.Boots);
		// With << binding tighter than |, the IDs are 65536, 65538 and 65545; FindByID splits the
		// last into database 1 and id16 9, finds no match and returns null.
		hero.AddComponent<EquipItems>().itemIDs = new int[] { 1 << 16 | 0, 1 << 16 | 2, 1 << 16 | 9 };	// 9: no such item
		randomButton = new GameObject("RandomButton");
		randomButton.AddComponent<EquipRandomItem>().equipment = eq;
		weaponSlot = new GameObject("WeaponSlot");
		UIEquipmentSlot es = weaponSlot.AddComponent<UIEquipmentSlot>();
		es.equipment = eq;
		es.slot = Slot.Weapon;
		es.label = weaponSlot.AddComponent<UILabel>();
		storageSlot = new GameObject("StorageSlot");
		UIStorageSlot ss = storageSlot.AddComponent<UIStorageSlot>();
		ss.storage = storageSlot.AddComponent<UIItemStorage>();
		ss.label = storageSlot.AddComponent<UILabel>();
	}

	/// <summary>
	/// Each point is a direct child of the hero, so Show can list them by walking the hero's
	/// children.
	/// </summary>
	static void Point (string name, Slot slot) {
		GameObject go = new GameObject(name);
		go.transform.parent = hero.transform;
		go.AddComponent<InvAttachmentPoint>().slot = slot;
	}

	static void Click (GameObject go, string what) {
		go.SendMessage("OnClick");
		Engine.Step();	// destroys of detached items happen at the end of the frame
		Show(what);
	}

	/// <summary>
	/// InvGameItem.name puts the quality first, so an item prints as e.g. "Common Sword (level 3)",
	/// and an empty hand prints a dash.
	/// </summary>
	static string Name (InvGameItem it) { return it == null ? "-" : it.name + " (level " + it.itemLevel + ")"; }

	static void Show (string what) {
		System.Console.WriteLine("-- " + what);
		System.Console.WriteLine("   weapon slot: \"" + weaponSlot.GetComponent<UILabel>().text + "\"; storage slot: \"" + storageSlot.GetComponent<UILabel>().text + "\"; carried: " + Name(UIItemSlot.carried));
		string att = "";
		// Each attachment point is listed with the name of its first child, or a dash when it has
		// none.
		for (int i = 0; i < hero.transform.childCount; ++i) {
			Transform p = hero.transform.GetChild(i);
			att += " " + p.name + "=" + (p.childCount > 0 ? p.GetChild(0).name : "-");
		}
		System.Console.WriteLine("   attached:" + att);
	}
}
