// Stand-in for the ad network's interstitial (not the ad network): it only logs that one was shown.
using UnityEngine;

public static class AdMobInterstitialScript
{
    public static void ShowAd()
    {
        Debug.Log("Interstitial ad shown");
    }
}
