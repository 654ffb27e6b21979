// Stands in for the Android AdMob plug-in: banners and interstitials that load at once and print when seen.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner {
	public int id;
	internal bool destroyed;
	bool visible;

	public GoogleMobileAdBanner(int id) { this.id = id; }

	// Only a change the player would see is printed.
	public void Show() {
		if (destroyed || visible) return;
		visible = true;
		Debug.Log("[Ads] banner shown");
	}

	public void Hide() {
		if (!visible) return;
		visible = false;
		Debug.Log("[Ads] banner hidden");
	}

	public void Refresh() { }
}

public class AndroidAdMobController {
	static AndroidAdMobController _instance;
	public static AndroidAdMobController instance {
		get { if (_instance == null) _instance = new AndroidAdMobController(); return _instance; }
	}

	readonly Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
	readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();
	int nextBannerId;
	bool interstitialLoaded;

	public void Init(string id) { }

	/// <summary>
	/// Anchor and size are ignored here; the plug-in places its banner at the given anchor in the
	/// given size.
	/// </summary>
	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner(++nextBannerId);
		banners[banner.id] = banner;
		return banner;
	}

	public void DestroyBanner(int id) {
		GoogleMobileAdBanner banner;
		if (!banners.TryGetValue(id, out banner)) return;
		banner.Hide();
		banner.destroyed = true;
		banners.Remove(id);
	}

	public void SetInterstisialsUnitID(string id) { }

	// An ad is always available, so loading succeeds at once.
	public void LoadInterstitialAd() {
		interstitialLoaded = true;
		Raise("on_interstitial_ad_loaded");
	}

	public void ShowInterstitialAd() {
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		Debug.Log("[Ads] interstitial shown");
		Raise("on_interstitial_ad_opened");
	}

	public void addEventListener(string eventName, Action handler) {
		Action current;
		listeners.TryGetValue(eventName, out current);
		listeners[eventName] = current + handler;
	}

	void Raise(string eventName) {
		Action handler;
		if (listeners.TryGetValue(eventName, out handler) && handler != null) handler();
	}
}
