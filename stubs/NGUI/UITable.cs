// Stand-in for NGUI's UITable: Reposition lays the children out in rows, top to bottom.
using UnityEngine;

public class UITable : MonoBehaviour {
	public float rowHeight = 30f;

	public void Reposition () {
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
			t.GetChild(i).localPosition = new Vector3(0f, -i * rowHeight, 0f);
	}
}
