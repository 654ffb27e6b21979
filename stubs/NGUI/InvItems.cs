// Stand-in for NGUI's example inventory items: InvBaseItem (a kind of item) and InvGameItem (one rolled instance of it).
using UnityEngine;

public class InvBaseItem {
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1, maxItemLevel = 50;
	public GameObject attachment;
}

public class InvGameItem {
	public enum Quality { Junk, Poor, Worn, Common, Sturdy, Fine, Good, Superior, Rare, Heroic, Epic, Legendary }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem (int id, InvBaseItem bi) {
		this.id = id;
		baseItem = bi;
	}

	public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}
