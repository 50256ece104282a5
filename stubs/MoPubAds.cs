// Stand-in for the MoPub ads plug-in, which is not on this machine: it prints what would show.
// Nothing here sets the "remove ads" purchase, so the game stays unpaid and shows its ads.
using UnityEngine;

public static class MoPubAds
{
    /// <summary>The PlayerPrefs key that the "remove ads" purchase sets to 1.</summary>
    public static string _RemoveAdPrefs = "RemoveAds";

    public static string _interstitialOnGpEndId = "interstitial-on-game-end";

    public static void showBanner()
    {
        Debug.Log("[ads] banner shown");
    }

    public static void hideBanner()
    {
        Debug.Log("[ads] banner hidden");
    }

    public static void showAd(string adUnitId)
    {
        Debug.Log("[ads] interstitial " + adUnitId + " shown");
    }
}
