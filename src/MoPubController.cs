/*
 * Static wrapper around the MoPub Android plugin. The first call lazily creates a persistent
 * MoPubAndroidManager object and forwards its interstitial events to public static events. Banner
 * and interstitial requests return early while ads are disabled. A loaded interstitial is shown as
 * soon as it arrives.
 */
using UnityEngine;
using System;
using EscapeEngine;
using SettingsSystem;


public static class MoPubController
{
	public static event System.Action OnInterstitialFailedEvent;
	public static event System.Action OnInterstitialShownEvent;
	public static event System.Action OnInterstitialClickedEvent;
	public static event System.Action OnInterstitialDismissedEvent;

	/// <summary>
	/// Set before the manager object is created, so every later call, including re-entrant ones,
	/// returns immediately.
	/// </summary>
	private static bool bInitialized = false;
	
	public static void LazyInit()
	{
		if (bInitialized) {
			return;
		}
		bInitialized = true;
		
		// create a game object with MoPubAndroidManager
		GameObject moPubGO = new GameObject();
		moPubGO.name = "MoPubAndroidManager";
		moPubGO.AddComponent<MoPubAndroidManager>();
		// Keeping the object across scene loads keeps its event source alive, so the handlers only
		// ever need to be registered once.
		GameObject.DontDestroyOnLoad(moPubGO);
		
		// listen for some events
		MoPubAndroidManager.onInterstitialLoadedEvent += OnInterstitialDidLoadAd;
		MoPubAndroidManager.onInterstitialFailedEvent += OnInterstitialFailed;
		MoPubAndroidManager.onInterstitialShownEvent += OnInterstitialShown;
		MoPubAndroidManager.onInterstitialClickedEvent += OnInterstitialClicked;
		MoPubAndroidManager.onInterstitialDismissedEvent += OnInterstitialDismissed;

	}

	private static void OnInterstitialDidLoadAd()
	{
		// Showing on load means ShowInterstitialAd both requests and displays the ad, with no
		// second call needed.
		MoPubAndroid.showInterstitalAd();
	}
	
	private static void OnInterstitialFailed()
	{
		// An event with no subscribers is null, and invoking it would throw, so each forwarder
		// checks before raising.
		if(OnInterstitialFailedEvent != null) OnInterstitialFailedEvent();
	}
	
	private static void OnInterstitialShown()
	{
		if(OnInterstitialShownEvent != null) OnInterstitialShownEvent();
	}

	
	private static void OnInterstitialClicked()
	{
		if(OnInterstitialClickedEvent != null) OnInterstitialClickedEvent();
	}

	private static void OnInterstitialDismissed()
	{
		if(OnInterstitialDismissedEvent != null) OnInterstitialDismissedEvent();
	}
	
	public static void ShowBanner()
	{
	    if (!GameManager.Instance.bIsAdsEnabled) {
	        return;
	    }
		LazyInit();
		// Hiding and destroying first means each call replaces any existing banner rather than
		// adding another.
		HideBanner();
		MoPubAndroid.createBanner(ApplicationSettings.Get<AdsSettings>().MoPubAdKey, MoPubAdPlacement.BottomCenter);
		MoPubAndroid.hideBanner(false);
	}

	public static void HideBanner()
	{
		// HideBanner does not check the ads flag, so it still removes a banner after ads are
		// turned off.
		LazyInit();

		MoPubAndroid.hideBanner(true);
		MoPubAndroid.destroyBanner();
	}


	public static void ShowInterstitialAd()
	{
	    if (!GameManager.Instance.bIsAdsEnabled) {
	        return;
	    }
		LazyInit();
		
		// Interstitial ads cover the full screen and offer more dynamic options like transitions when they're shown.
		MoPubAndroid.requestInterstitalAd(ApplicationSettings.Get<AdsSettings>().MoPubIntersticialKey);
	}
}
