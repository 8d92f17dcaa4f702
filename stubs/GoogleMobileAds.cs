// Stand-in for the Google Mobile Ads and AppLovin SDKs, ad services: only the members that MasterCenter_IOS calls.
// An ad loads when it is asked for; showing one writes a line naming it.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize { Banner }
    public enum AdPosition { Bottom }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class InterstitialAd
    {
        readonly string id;
        bool loaded;
        public InterstitialAd(string id) => this.id = id;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void Show()
        {
            Console.WriteLine("[ad] interstitial " + id);
            loaded = false;
        }
    }

    public class BannerView
    {
        readonly string id;
        public BannerView(string id, AdSize size, AdPosition position) => this.id = id;
        public void LoadAd(AdRequest request) { }
        public void Show() => Console.WriteLine("[ad] banner " + id + " shown");
        public void Hide() => Console.WriteLine("[ad] banner " + id + " hidden");
    }

    public class RewardBasedVideoAd
    {
        // The reward that this stand-in's ad unit gives for a video watched to its end.
        static readonly Reward reward = new Reward { Type = "cash", Amount = 10 };
        // The SDK's single instance; a new one stands for a fresh start of the app.
        public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        string id;

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request, string id) => this.id = id;
        public bool IsLoaded() => id != null;

        public void Show()
        {
            Console.WriteLine("[ad] rewarded video " + id);
            id = null;
            OnAdRewarded?.Invoke(this, reward);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

public static class AppLovin
{
    static bool loaded;
    public static void InitializeSdk() { }
    public static void PreloadInterstitial() => loaded = true;

    public static void ShowInterstitial()
    {
        if (loaded) Console.WriteLine("[ad] AppLovin interstitial");
        loaded = false;
    }
}
