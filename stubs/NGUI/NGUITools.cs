// Stand-in for NGUI's NGUITools: sound volume (kept in PlayerPrefs), silent PlaySound, RandomRange, AddChild.
using UnityEngine;

public static class NGUITools {
	public static float soundVolume {
		get { return PlayerPrefs.GetFloat("Sound", 1f); }
		set { PlayerPrefs.SetFloat("Sound", value); }
	}

	// No audio output here.
	public static AudioSource PlaySound (AudioClip clip) { return null; }

	// Inclusive of max.
	public static int RandomRange (int min, int max) {
		return min >= max ? min : Random.Range(min, max + 1);
	}

	public static GameObject AddChild (GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
