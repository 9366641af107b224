// Stand-in for the prime31 MoPub Android plugin: no ad network here; the calls are logged and the banner's
// state is kept for the host to read. An interstitial request always fails.
using UnityEngine;

public static class MoPubAndroid
{
    // null when no banner was made (or it was destroyed).
    public static string BannerAdUnitId { get; private set; }
    public static bool IsBannerHidden { get; private set; }
    public static int InterstitialRequests { get; private set; }

    public static void createBanner(string adUnitId, MoPubAdPlacement position)
    {
        Debug.Log("MoPub: create banner " + adUnitId + " at " + position);
        BannerAdUnitId = adUnitId;
        IsBannerHidden = false;
    }

    public static void hideBanner(bool shouldHide)
    {
        Debug.Log("MoPub: hide banner " + shouldHide);
        IsBannerHidden = shouldHide;
    }

    public static void destroyBanner()
    {
        Debug.Log("MoPub: destroy banner");
        BannerAdUnitId = null;
        IsBannerHidden = false;
    }

    public static void requestInterstitalAd(string adUnitId)
    {
        Debug.Log("MoPub: request interstitial " + adUnitId + " (no ad network: failed)");
        InterstitialRequests++;
        MoPubAndroidManager.RaiseInterstitialFailed();
    }

    public static void showInterstitalAd()
    {
        Debug.Log("MoPub: show interstitial (none loaded)");
    }
}
