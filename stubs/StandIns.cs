// Stand-in helper: puts the static state of the SDK stand-ins (ads, analytics, billing, sign-in)
// back to its start. Host.Reset() calls it.
internal static class StandIns
{
    internal static void Reset()
    {
        UnityEngine.Advertisements.Advertisement.ReadyList.Clear();
        GoogleMobileAds.Api.RewardBasedVideoAd.instance_ = null;
        Firebase.Analytics.FirebaseAnalytics.Sent.Clear();
        UnityEngine.Analytics.Experimental.AnalyticsEvent.Sent.Clear();
        InAppPurchaser.instance_ = null;
        Iap_OneStore.instance_ = null;
        PlatformManager.instance_ = null;
    }
}
