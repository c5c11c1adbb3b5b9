// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): LoadAd with an ad unit id loads an ad, Show uses it up;
// a rewarded video shown is watched to the end and rewards.
namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() { return new AdRequest(); } }
    }

    public class CustomNativeTemplateAd { }

    public class BannerView
    {
        readonly string adUnitId; readonly AdPosition position; bool shown;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; this.position = position; }
        public void LoadAd(AdRequest request) { if (Ad.Loads(adUnitId, "banner")) Show(); }
        public void Show() { if (!shown) UnityEngine.Debug.Log("AdMob: banner shown at the " + position.ToString().ToLower()); shown = true; }
        public void Destroy() { if (shown) UnityEngine.Debug.Log("AdMob: banner removed"); shown = false; }
    }

    public class InterstitialAd
    {
        readonly string adUnitId; bool loaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = Ad.Loads(adUnitId, "interstitial"); }
        public bool IsLoaded() { return loaded; }
        public void Show() { if (loaded) UnityEngine.Debug.Log("AdMob: interstitial shown"); loaded = false; }
        public void Destroy() { loaded = false; }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;
        public void LoadAd(AdRequest request, string adUnitId) { loaded = Ad.Loads(adUnitId, "rewarded video"); }
        public event System.EventHandler<Reward> OnAdRewarded;
        public bool IsLoaded() { return loaded; }
        // A video shown is watched to the end, so it rewards.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            UnityEngine.Debug.Log("AdMob: rewarded video shown");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class Reward : System.EventArgs { }

    static class Ad
    {
        // As with AdMob, a request without an ad unit id gets no ad.
        internal static bool Loads(string adUnitId, string kind)
        {
            if (string.IsNullOrEmpty(adUnitId)) UnityEngine.Debug.Log("AdMob: no " + kind + " loaded (no ad unit id)");
            return !string.IsNullOrEmpty(adUnitId);
        }
    }
}
