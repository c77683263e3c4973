// Stand-in for AdMob (GoogleMobileAds): no ads are fetched; showing one prints it, and an
// interstitial closes as soon as it is shown.
using System;

namespace GoogleMobileAds.Common { }

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }
    public class CustomNativeTemplateAd { }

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

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() => loaded;
        public void Destroy() { loaded = false; }

        public void Show()
        {
            Console.WriteLine("interstitial shown: " + adUnitId);
            loaded = false;
            // OnAdClosed fires inside Show, before it returns. The real SDK raises it only after
            // the user dismisses the ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public void Show() { Console.WriteLine("banner shown: " + adUnitId); }
    }
}
