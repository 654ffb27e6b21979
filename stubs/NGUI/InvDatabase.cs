// Stand-in for NGUI's example InvDatabase: enabled databases of base items; an ID is databaseID << 16 | id16.
using UnityEngine;
using System.Collections.Generic;

public class InvDatabase : MonoBehaviour {
	public static List<InvDatabase> list = new List<InvDatabase>();

	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable () { if (!list.Contains(this)) list.Add(this); }
	void OnDisable () { list.Remove(this); }

	public static InvBaseItem FindByID (int id) {
		int db = id >> 16, id16 = id & 0xFFFF;
		foreach (InvDatabase d in list)
			if (d != null && d.databaseID == db)
				foreach (InvBaseItem bi in d.items) if (bi != null && bi.id16 == id16) return bi;
		return null;
	}
}
