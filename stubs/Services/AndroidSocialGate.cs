// Stands in for the Android share-intent plug-in: prints what would be shared.
using UnityEngine;

public static class AndroidSocialGate {
	public static void StartShareIntent(string title, string text, Texture2D texture, string package) {
		Debug.Log("[Share] " + title + ": " + text + " (image " + texture.width + "x" + texture.height + ")");
	}
}
