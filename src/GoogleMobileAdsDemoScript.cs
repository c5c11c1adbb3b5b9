/*
 * Loads and shows AdMob ads. Awake keeps the first instance alive across scene loads and destroys
 * any later copy. The Request methods build an ad from the stored ad unit ids and load it, and the
 * Show methods display an ad only once it reports itself loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;

// The game's AdMob script: one instance kept across scenes, holding the banner, interstitial and rewarded video.
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript instance;

    public string bannerAdUnitId, interstitialAdUnitId, rewardedAdUnitId;
    public BannerView bannerView;
    public InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
    }

    public void RequestBanner()
    {
        // The previous banner is destroyed before a new one replaces it.
        if (bannerView != null)
            bannerView.Destroy();
        bannerView = new BannerView(bannerAdUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void RequestInterstitial()
    {
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardedAdUnitId);
    }

    public void ShowInterstitial()
    {
        // RequestInterstitial must have run first, because interstitial stays null until then.
        if (interstitial.IsLoaded())
            interstitial.Show();
    }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
            rewardBasedVideo.Show();
    }
}
