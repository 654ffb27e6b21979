// Stands in for the Chartboost interstitial ad plug-in: offline, it never has an ad cached.
using System;
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost {
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		// Nothing can be fetched, so every cache request fails and didCacheInterstitial never fires.
		public static void cacheInterstitial(CBLocation location) {
			if (didFailToLoadInterstitial != null)
				didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
		}

		public static bool hasInterstitial(CBLocation location) {
			return false;
		}

		public static void showInterstitial(CBLocation location) {
			Debug.Log("[Ads] Chartboost interstitial shown at " + location);
		}
	}
}
