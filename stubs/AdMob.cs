// Stand-in for the AdMob Android plug-in (an ad service, not rebuilt): keeps the banner and
// interstitial state and prints what an ad would show.
using UnityEngine;

public enum AdMobAndroidAd { SmartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
    public static string banner;
    public static bool bannerHidden;
    public static string interstitial;

    public static void createBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        banner = unitId;
        bannerHidden = false;
        Debug.Log("ad: banner " + unitId + " at " + placement);
    }

    public static void hideBanner(bool hide)
    {
        bannerHidden = hide;
        if (banner != null) Debug.Log("ad: banner " + (hide ? "hidden" : "shown"));
    }

    public static bool isInterstitalReady() => interstitial != null;

    public static void requestInterstital(string unitId)
    {
        interstitial = unitId;
        Debug.Log("ad: interstitial " + unitId + " loaded");
    }

    public static void displayInterstital()
    {
        if (interstitial == null) return;
        Debug.Log("ad: interstitial " + interstitial + " shown");
        interstitial = null;
    }
}
