// Stand-in for the Google Mobile Ads SDK, not the SDK: no network. LoadAd makes an ad loaded, Show
// writes that it shows and uses it up until the next LoadAd.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("Interstitial ad shows");
            loaded = false;
        }

        // Releases the ad: it shows no more.
        public void Destroy() => loaded = false;
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("Rewarded video shows");
            loaded = false;
        }
    }
}
