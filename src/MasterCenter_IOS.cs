/*
 * Manages ads and rewards from one persistent object. Awake keeps the first instance, and
 * Initialize loads an AdMob interstitial, a banner and a rewarded video plus an AppLovin
 * interstitial, unless the saved ads-removed flag is 1. Interstitial calls show the loaded AdMob
 * ad or fall back to AppLovin, then queue fresh loads. Rewarded video, money packs and rating all
 * add cash through GameData and refresh the purchase menu.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class MasterCenter_IOS : MonoBehaviour
{
    private static MasterCenter_IOS master;
    public static Boolean Init = false;

	#region Admob
	//Admob instance
	InterstitialAd AdmobInterstitial;
    BannerView bannerView;
    RewardBasedVideoAd rewardAds;
    string admobFullAdsId = "YOUR_ADMOB_INTERSTITIAL_ID";
    string admobBannerID = "YOUR_ADMOB_BANNER_ID";
    string rewardAdsID = "YOUR_ADMOB_REWARDED_ID";

    int[] moneyPack = { 100, 250, 400 };
    public PurchaseMenu purchaseMenu;
    private string appURL = "https://play.google.com/store/apps/details?id=com.welbedex.zombieageshooting";

    public GameObject RateButton;

    public int gametotalcoin;
    private static int iAds;
    private int iGameRated;
    public static int iRemoveAds;

    #endregion

    public static MasterCenter_IOS Instance
    {
        get
        {
            return master;
        }
    }

    void Awake()
    {
        // The rate check runs before the duplicate check, so even a copy about to be destroyed
        // hides its own RateButton once the game is rated.
        iGameRated = PlayerPrefs.GetInt("GameRated", 0);
        if (iGameRated > 0)
        {
            RateButton.SetActive(false);
        }
        gametotalcoin = PlayerPrefs.GetInt("TotalCoin", 0);
        if (master != null)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            master = this;
            Initialize();
        }

    }

    void Initialize()
    {
        iRemoveAds = PlayerPrefs.GetInt("ZombieStrikeAds");

        // With ads removed nothing is created, so the ad fields stay null and the other methods
        // depend on their own flag or null checks.
        if (iRemoveAds == 1) return;

        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        RequestAdmobInterstitial();

        RequestBanner();
        RequestRewardVideo();
        // Handlers are attached once; RequestRewardVideo fetches the shared
        // RewardBasedVideoAd.Instance again, so reloading does not re-attach them.
        rewardAds.OnAdRewarded += HandleRewardAds;
        rewardAds.OnAdClosed += HandleCancelAds;
        rewardAds.OnAdFailedToLoad += HandleCancelAds;

    }

    void loadFriends()
    {

    }

    public void ShowAds()
    {
        ShowAdmobAds();
    }

    #region Loading Ads
    public void ShowApplovinAds()
    {
        if (iRemoveAds == 1) return;

        AppLovin.ShowInterstitial();
        AppLovin.PreloadInterstitial();
        RequestAdmobInterstitial();
    }

    public void ShowAdmobAds()
    {
        if (iRemoveAds == 1) return;

        if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();
        }
        else
        {
            AppLovin.ShowInterstitial();
        }
        // Both providers are reloaded after every call, whichever one was shown, so the next call
        // can find a fresh ad.
        AppLovin.PreloadInterstitial();
        RequestAdmobInterstitial();
    }

    void RequestAdmobInterstitial()
    {
        // The previous interstitial object is destroyed before a new one replaces it.
        if (AdmobInterstitial != null) AdmobInterstitial.Destroy();
        AdmobInterstitial = new InterstitialAd(admobFullAdsId);

        AdmobInterstitial.LoadAd(createAdmobRequest());
    }

    AdRequest createAdmobRequest()
    {
        return new AdRequest.Builder().Build();
    }

    void RequestBanner()
    {
        // Create a standard banner at the bottom of the screen.
        bannerView = new BannerView(admobBannerID, AdSize.Banner, AdPosition.Bottom);
        // Load a banner ad.
        AdRequest request = createAdmobRequest();
        bannerView.LoadAd(request);
    }

    void RequestRewardVideo()
    {
        rewardAds = RewardBasedVideoAd.Instance;

        AdRequest request = new AdRequest.Builder().Build();

        rewardAds.LoadAd(request, rewardAdsID);
    }

    public void ShowBanner()
    {
        if (iRemoveAds == 1) return;
        if (bannerView != null)
        {
            bannerView.Show();
        }

    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }


    public void ShowMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void ShowRewardedAds()
    {
        if (rewardAds != null && rewardAds.IsLoaded())
        {
            rewardAds.Show();
        }
    }

    public void HandleRewardAds(object sender, Reward args)
    {
        // Reward.Amount is a double, and the cast drops any fraction; for example, 25.9 gives 25
        // cash.
        int cashValue = (int)args.Amount;
        GameData.AddCash(cashValue);
        FindObjectOfType<PurchaseMenu>().UpdateCash();
        RequestRewardVideo();
    }

    public void HandleCancelAds(object sender, EventArgs args)
    {
        // Both closing and a failed load request a new video, so ShowRewardedAds can find one
        // ready.
        RequestRewardVideo();
    }

    public void BuyMoneyPack(int index)
    {
        // An index of 0, 1 or 2 gives 100, 250 or 400 cash, and any other index throws.
        GameData.AddCash(moneyPack[index]);
        purchaseMenu.UpdateCash();
    }


    public void RateGame()
    {
        GameData.AddCash(30);
        purchaseMenu.UpdateCash();
        RateButton.SetActive(false);

        PlayerPrefs.SetInt("GameRated", 1);
            Application.OpenURL(appURL);
    }

    #endregion
}
