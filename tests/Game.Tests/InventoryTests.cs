// Jobs 24-27: the inventory components joined as in examples/Inventory.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Slot = InvBaseItem.Slot;

/// <summary>
/// Static fields are filled by the scene builder in Load and read by the tests, so each test must
/// call Load before using them; the tests run one at a time, as the assembly attribute that
/// disables parallel runs requires.
/// </summary>
public class InventoryTests {
	static GameObject hero, randomButton, weaponSlot, storageSlot;
	static InvEquipment equipment;
	static InvBaseItem sword, shield;
	static List<InvBaseItem> firstItems;

	/// <summary>
	/// Every item rolls its level between 3 and 5, which is the range the tests assert; the
	/// attachment prefab takes the item's name, so its copy appears as "Sword(Clone)".
	/// </summary>
	static InvBaseItem Item (InvDatabase db, int id, string name, Slot slot) {
		InvBaseItem item = new InvBaseItem { id16 = id, name = name, slot = slot, minItemLevel = 3, maxItemLevel = 5, attachment = Engine.MakePrefab(new GameObject(name)) };
		db.items.Add(item);
		return item;
	}

	/// <summary>
	/// The point sits 0.5 to the hero's right at scale 2, so the attachment test can check that the
	/// copy takes the point's world position but keeps a local scale of one.
	/// </summary>
	static void Point (string name, Slot slot) {
		GameObject go = new GameObject(name);
		go.transform.parent = hero.transform;
		go.transform.localPosition = new Vector3(0.5f, 0, 0);
		go.transform.localScale = Vector3.one * 2;
		go.AddComponent<InvAttachmentPoint>().slot = slot;
	}

	// The hero equips the listed IDs of database 1 at start; a second database holds boots.
	static void Load (params int[] ids) {
		// The builder runs when LoadScene loads "Inventory". Both databases hold an item with id 0
		// (Sword and Boots), so an equip ID has to carry the database number as well as the item
		// number.
		Engine.RegisterScene("Inventory", () => {
			InvDatabase first = new GameObject("Database").AddComponent<InvDatabase>();
			first.databaseID = 1;
			sword = Item(first, 0, "Sword", Slot.Weapon);
			Item(first, 1, "Axe", Slot.Weapon);
			shield = Item(first, 2, "Shield", Slot.Shield);
			// Kept so the random-equip test can check that every item it sees comes from database
			// 1.
			firstItems = first.items;
			InvDatabase second = new GameObject("Other").AddComponent<InvDatabase>();
			second.databaseID = 2;
			Item(second, 0, "Boots", Slot.Boots);
			hero = new GameObject("Hero");
			hero.transform.position = new Vector3(1, 2, 0);
			equipment = hero.AddComponent<InvEquipment>();
			Point("RightHand", Slot.Weapon);
			Point("LeftHand", Slot.Shield);
			Point("Feet", Slot.Boots);
			// After equipping, EquipItems removes itself (see the first test).
			hero.AddComponent<EquipItems>().itemIDs = ids;
			randomButton = new GameObject("RandomButton");
			randomButton.AddComponent<EquipRandomItem>().equipment = equipment;
			weaponSlot = new GameObject("WeaponSlot");
			UIEquipmentSlot es = weaponSlot.AddComponent<UIEquipmentSlot>();
			es.equipment = equipment;
			es.slot = Slot.Weapon;
			es.label = weaponSlot.AddComponent<UILabel>();
			storageSlot = new GameObject("StorageSlot");
			UIStorageSlot ss = storageSlot.AddComponent<UIStorageSlot>();
			ss.storage = storageSlot.AddComponent<UIItemStorage>();
			ss.label = storageSlot.AddComponent<UILabel>();
		});
		Engine.LoadScene("Inventory");
		// The carried item is static and outlives a scene load, so it is cleared here or an item
		// left over from the previous test would still be held.
		UIItemSlot.carried = null;
		Engine.Step();
	}

	/// <summary>
	/// Sends OnClick, then runs one frame so the slot's reaction shows up before the test asserts.
	/// </summary>
	static void Click (GameObject go) { go.SendMessage("OnClick"); Engine.Step(); }

	/// <summary>
	/// Both slot kinds are read through UIItemSlot, so this works only because each one is a
	/// UIItemSlot.
	/// </summary>
	static string Shown (GameObject slot) { return slot.GetComponent<UIItemSlot>().label.text; }

	/// <summary>
	/// Returns the first child under the named attachment point, or null when the point holds
	/// nothing.
	/// </summary>
	static Transform Attached (string point) {
		Transform p = hero.transform.Find(point);
		return p.childCount > 0 ? p.GetChild(0) : null;
	}

	[Fact]
	public void EquipItemsEquipsTheKnownIdsWithARolledLevelThenRemovesItself () {
		// The database number is in the high 16 bits and the item number in the low bits: 1<<16|2
		// = 65538 is Shield in database 1, while 65545 asks for item 9, which does not exist, so
		// it is skipped and nothing fails.
		Load(1 << 16 | 0, 1 << 16 | 2, 1 << 16 | 9);
		InvGameItem weapon = equipment.GetItem(Slot.Weapon), held = equipment.GetItem(Slot.Shield);
		Assert.Same(sword, weapon.baseItem);
		Assert.Same(shield, held.baseItem);
		Assert.Null(equipment.GetItem(Slot.Boots));
		Assert.InRange(weapon.itemLevel, 3, 5);
		Assert.InRange(held.itemLevel, 3, 5);
		Assert.Null(hero.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipRandomItemEquipsRandomItemsOfTheFirstDatabaseOnly () {
		Load();
		HashSet<string> seen = new HashSet<string>();
		// Each click may fill the weapon or shield slot. Boots live only in database 2, so the
		// boots slot must stay empty after every click.
		for (int i = 0; i < 30; i++) {
			Click(randomButton);
			foreach (Slot s in new[] { Slot.Weapon, Slot.Shield })
				if (equipment.GetItem(s) != null) {
					Assert.Contains(equipment.GetItem(s).baseItem, firstItems);
					Assert.InRange(equipment.GetItem(s).itemLevel, 3, 5);
					seen.Add(equipment.GetItem(s).baseItem.name);
				}
			Assert.Null(equipment.GetItem(Slot.Boots));
		}
		// Passes only if Sword, Axe and Shield have each come up within the 30 clicks.
		Assert.Equal(3, seen.Count);
	}

	[Fact]
	public void SlotsShowTheirItemAndSwapItWithTheCarriedOne () {
		Load(1 << 16 | 0);
		InvGameItem item = equipment.GetItem(Slot.Weapon);
		Assert.Equal(item.name, Shown(weaponSlot));
		// Clicking a filled slot lifts its item into carried and leaves the slot showing an empty
		// label.
		Click(weaponSlot);
		Assert.Same(item, UIItemSlot.carried);
		Assert.Equal("", Shown(weaponSlot));
		// Clicking an empty slot while carrying drops the item there and empties the hand.
		Click(storageSlot);
		Assert.Null(UIItemSlot.carried);
		Assert.Equal(item.name, Shown(storageSlot));
		// Picking it up from storage and clicking the weapon slot puts back the same instance, not
		// a copy.
		Click(storageSlot);
		Click(weaponSlot);
		Assert.Null(UIItemSlot.carried);
		Assert.Equal("", Shown(storageSlot));
		Assert.Equal(item.name, Shown(weaponSlot));
		Assert.Same(item, equipment.GetItem(Slot.Weapon));
	}

	[Fact]
	public void AttachmentPointHoldsACopyOfTheEquippedPrefabAndDropsItOnUnequip () {
		Load(1 << 16 | 0);
		Transform copy = Attached("RightHand");
		Assert.Equal("Sword(Clone)", copy.name);
		Assert.Equal(hero.transform.Find("RightHand").position, copy.position);
		Assert.Equal(Vector3.one, copy.localScale);
		Assert.Null(Attached("LeftHand"));
		// The first click lifts the sword, which removes the copy; the second puts it back, which
		// creates a new copy.
		Click(weaponSlot);
		Assert.Null(Attached("RightHand"));
		Click(weaponSlot);
		Assert.Equal("Sword(Clone)", Attached("RightHand").name);
	}
}
