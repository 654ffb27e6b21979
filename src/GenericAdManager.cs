/*
 * Sets up a bottom-centre smart banner and interstitial ads through Chartboost and an AdMob
 * controller, and offers show, hide, refresh and destroy calls to other scripts. Awake publishes
 * the component as a static singleton. Start keeps the object across scene loads, initialises and
 * creates the banner, then adds the interstitial listeners, sets the interstitial unit and asks
 * both networks to load. Showing an interstitial prefers a cached Chartboost ad, falls back to
 * AdMob only when its loaded flag is set, and otherwise requests new loads.
 */
using UnityEngine;
using ChartboostSDK;
public class GenericAdManager : MonoBehaviour {
    
    
	/// <summary>
	/// Set in Awake so other scripts, such as MainMenu's leaderboard handlers, can reach this
	/// component; a later instance would overwrite it.
	/// </summary>
	public static GenericAdManager instance;
	public bool toShowAds = true;
	/// <summary>
	/// Null until createBannerAds runs in Start, and again after destroyBannerAds.
	/// </summary>
	private GoogleMobileAdBanner banner;
	public string androidAdMobBannerID = "ca-app-pub-0000000000000000/0000000000";
	public string androidAdMobInterestialID = "ca-app-pub-0000000000000000/0000000000"; 
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Keeps the banner and listeners made once in Start alive after scene changes.
		DontDestroyOnLoad(this.gameObject);
		addReceiverToBannerAds();
		initialzeBannerAds();
        createBannerAds();
		addReceiverToInterestialAds();
		initializeInterestialAds();
		loadInterestialAds();

        
	}



	#region Banner AD functions
	
	public void initialzeBannerAds()
	{		
		AndroidAdMobController.instance.Init(androidAdMobBannerID);
        
        
	}//end initialzeBannerAds

	public void addReceiverToBannerAds()
	{
		
	}//end addReceiverToBannerAds

	public void showBannerAds()
	{

        banner.Show();
      
        
	}//end showBannerAds

	public void hideBannerAds()
	{
        // The null check lets hiding happen before createBannerAds or after destroyBannerAds
        // without effect.
        if (banner != null)
        {
            banner.Hide();

        }
	}//end hideBannerAds

	public void destroyBannerAds()
	{
		AndroidAdMobController.instance.DestroyBanner(banner.id);
		// Clearing the field makes hideBannerAds a no-op until createBannerAds runs again.
		this.banner = null;
	}//end destroyBannerAds

	public void refreshBannerAds()
	{
        banner.Refresh();
	}//end refreshBannerAds

	public void createBannerAds()
	{
        // The returned banner is the object that show, hide, refresh and destroy act on.
        banner = AndroidAdMobController.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
       
	}//end createBannerAds

	#endregion
	
	#region Interestial AD functions
	public void addReceiverToInterestialAds()
	{
		// These Chartboost handlers only log; readiness is checked with hasInterstitial when
		// showing.
		Chartboost.didFailToLoadInterstitial += (CBLocation location, CBImpressionError error) => {
			Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
		};
		Chartboost.didCacheInterstitial += (CBLocation location) => {
			Debug.Log("didCacheInterstitial: " + location);
		};
		// Registered before loadInterestialAds runs in Start, so the first loaded event can set
		// the ready flag.
		AndroidAdMobController.instance.addEventListener("on_interstitial_ad_loaded",OnInterstisialsLoadedAdMobAndroid);
		AndroidAdMobController.instance.addEventListener("on_interstitial_ad_opened",OnInterstisialsOpenAdMobAndroid);
		
	}//end addReceiverToInterestialAds
	
	
	/// <summary>
	/// True from AdMob's loaded event until its opened event, so an ad that has opened is not
	/// treated as ready again.
	/// </summary>
	bool IsInterstisialsAdReadyAdMobAndroid = false;
	
	
	void OnInterstisialsLoadedAdMobAndroid()
	{
		IsInterstisialsAdReadyAdMobAndroid = true;
	}//end OnInterstisialsLoadedAdMobAndroid
	
	void OnInterstisialsOpenAdMobAndroid()
	{
		IsInterstisialsAdReadyAdMobAndroid = false;
	}//end OnInterstisialsOpenAdMobAndroid



	public void initializeInterestialAds()
	{
		AndroidAdMobController.instance.SetInterstisialsUnitID(androidAdMobInterestialID);	
	}//end initializeInterestialAds
	


	public void loadInterestialAds()
	{
		// Both networks are asked for an ad so either can serve the next showInterestialAds call.
		Chartboost.cacheInterstitial (CBLocation.Default);
		AndroidAdMobController.instance.LoadInterstitialAd();
	}//end loadInterestialAds



	public void showInterestialAds()
	{
		// Chartboost wins whenever it has an ad cached at the default location.
		if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial (CBLocation.Default);
		}
		else
		{
			if (IsInterstisialsAdReadyAdMobAndroid)
			{
				AndroidAdMobController.instance.ShowInterstitialAd ();
			}
			else
			{
				// Nothing ready on AdMob, so a load is started for a later call.
				AndroidAdMobController.instance.LoadInterstitialAd ();
			}
			// Chartboost had nothing ready, so it is asked to cache one for next time.
			Chartboost.cacheInterstitial (CBLocation.Default);
		}
	}

    #endregion


}//end class
