using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void FirstLaunchGivesTheStarterKitFillsTheLoadingBarThenOpensTheMenus()
    {
        // Launching again without the base constructor's wait leaves the loading bar still up.
        Launch(true);
        HomeManager home = Find<HomeManager>();
        Assert.True(home.loadingBar.activeSelf);
        Assert.False(home.mapMenu.activeSelf);
        // A first launch gives gun 0 and hero 0, both bought and equipped.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { GameData.GetItemStatus("gun", 0), GameData.GetEquipItemStatus("gun", 0),
            GameData.GetItemStatus("hero", 0), GameData.GetEquipItemStatus("hero", 0) });

        Run("wait 2.5");
        // After 2.5 of the 5 seconds the bar is half full, at 0.5, and the top menu is still
        // hidden.
        Assert.Equal(0.5f, home.fullBar.fillAmount, 3);
        Assert.False(home.topMenu.activeSelf);

        Run("wait 2.5");
        Assert.False(home.loadingBar.activeSelf);
        Assert.True(home.topMenu.activeSelf && home.mapMenu.activeSelf);
        Assert.Equal(UIState.UI_STATE.HOME, UIState.Instance.currenState);

        Run("key C");
        Assert.Equal(0, PlayerPrefs.GetInt("StartShop"));

        // A shop sprite kept from before beside the scene's own: the scene's UI state still takes its place.
        foreach (GameObject go in Host.roots.Where(g => g.name != "ShopSprite").ToArray()) Object.DestroyImmediate(go);
        // The scene is rebuilt while the kept ShopSprite root is still alive.
        Program.Start();
        Assert.True(UIState.Instance != null);
        Assert.True(Find<HomeManager>().loadingBar.activeSelf);
    }

    [Fact]
    public void MissionMapShowsTheUnlockedMissionsAndPlaysTheChosenOne()
    {
        // Having mission 1 done unlocks the next one, so two of the five elements show.
        PlayerPrefs.SetInt("Mission1", 1);
        Launch(false);
        Run("wait 5");
        MapMenu map = Find<MapMenu>();
        Assert.Equal(new[] { true, true, false, false, false }, map.missionElement.Select(m => m.activeSelf));
        Assert.Equal("Select Mission To Start", map.missionLongInfo.text);

        Run("MapMenu.LoadMissionInfo 3");
        Assert.Equal("Mission 3", map.missionLabel.text);
        Assert.Equal("Destroy 5 red boxes", map.missionShortInfo.text);
        Assert.StartsWith("The red boxes", map.missionLongInfo.text);
        Assert.True(map.playButton.activeSelf);

        Run("MapMenu.Play");
        // Play saves the chosen mission under CurrentMission and replaces the map with the level.
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentMission"));
        Assert.NotNull(Find<LevelScripts>());
        Assert.Null(Find<MapMenu>());

        // The last mission done: every mission shows and each can be chosen.
        for (int i = 1; i <= 5; i++) PlayerPrefs.SetInt("Mission" + i, 1);
        Launch(false);
        Run("wait 5", "MapMenu.LoadMissionInfo 5");
        map = Find<MapMenu>();
        Assert.All(map.missionElement, m => Assert.True(m.activeSelf));
        Assert.Equal("Mission 5", map.missionLabel.text);
    }

    [Fact]
    public void EachMapPanelOpensAlone()
    {
        MapMenu map = Find<MapMenu>();
        GameObject[] panels = { map.shopPanel, map.achievementPanel, map.purchasePanel, map.settingPanel };
        string[] clicks = { "MapMenu.OpenShop", "MapMenu.OpenAchievement", "MapMenu.OpenPurchase 1", "MapMenu.OpenSetting" };
        for (int i = 0; i < panels.Length; i++)
        {
            Run(clicks[i]);
            // For click i the expected sequence is true only at index i, so each panel must also
            // close the others.
            Assert.Equal(panels.Select((p, j) => j == i), panels.Select(p => p.activeSelf));
        }

        Purchase purchase = map.purchasePanel.GetComponent<Purchase>();
        // OpenPurchase 1 shows the exchange panel and 0 shows the bank panel.
        Run("MapMenu.OpenPurchase 1");
        Assert.True(purchase.exchangePanel.activeSelf && !purchase.bankPanel.activeSelf);
        Run("MapMenu.OpenPurchase 0");
        Assert.True(purchase.bankPanel.activeSelf && !purchase.exchangePanel.activeSelf);
    }

    [Fact]
    public void WalletShowsWhatUseCashAndUseCoinChange()
    {
        // A negative amount subtracts, so cash goes 100 - 30 = 70, while the 40 coins are kept
        // apart.
        Run("PurchaseMenu.UseCash 100", "PurchaseMenu.UseCoin 40", "PurchaseMenu.UseCash -30");
        Assert.Equal("70", Cash);
        Assert.Equal("40", Find<PurchaseMenu>().coinValue.text);
    }

    [Fact]
    public void InAppPurchaseAddsCashOnlyWhenTheStoreWasPaid()
    {
        string output = Run("IAPManager.BuyProductConsume 1", "IAPManager.RestorePurchases");
        Assert.Contains("OnPurchaseFailed", output);
        Assert.Contains("Not supported on this platform", output);
        Assert.Equal("0", Cash);

        IAPManager iap = Find<IAPManager>();
        // ProcessPurchase is called as if the store had been paid: cash_pack_medium adds 300 and
        // returns Complete.
        Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(new PurchaseEventArgs(new Product("cash_pack_medium"))));
        Assert.Equal("300", Cash);

        // An unknown product id adds nothing, so the cash stays at 300.
        iap.ProcessPurchase(new PurchaseEventArgs(new Product("unknown_pack")));
        Assert.Equal(300, GameData.GetCash());
    }

    [Fact]
    public void RewardedVideoMoneyPackAndRatingAddCash()
    {
        // Two rewarded videos together bring the cash to 20.
        string output = Run("MasterCenter_IOS.ShowRewardedAds", "MasterCenter_IOS.ShowRewardedAds");
        Assert.Contains("[ad] rewarded video", output);
        Assert.Equal("20", Cash);

        // Money pack 1 adds 250 (20 → 270).
        Run("MasterCenter_IOS.BuyMoneyPack 1");
        Assert.Equal("270", Cash);

        // Rating opens a URL, adds 30 (270 → 300) and hides the rate button, which stays hidden
        // after a relaunch, so the choice is saved.
        Assert.Contains("[url] https://", Run("MasterCenter_IOS.RateGame"));
        Assert.Equal("300", Cash);
        Assert.False(MasterCenter_IOS.Instance.RateButton.activeSelf);

        Launch(false);
        Assert.False(MasterCenter_IOS.Instance.RateButton.activeSelf);
    }

    [Fact]
    public void WithAdsRemovedNothingIsRequestedOrShown()
    {
        // With ZombieStrikeAds set to 1, no ad call prints an "[ad]" line and the rewarded video
        // pays nothing.
        PlayerPrefs.SetInt("ZombieStrikeAds", 1);
        Launch(false);
        Run("wait 5");
        string output = Run("MasterCenter_IOS.ShowAds", "MasterCenter_IOS.ShowApplovinAds", "MasterCenter_IOS.ShowBanner", "MasterCenter_IOS.ShowRewardedAds");
        Assert.DoesNotContain("[ad]", output);
        Assert.Equal("0", Cash);
    }

    [Fact]
    public void SettingsSaveMuteAndShowTheChoice()
    {
        Run("MapMenu.OpenSetting");
        Setting setting = Find<Setting>();
        Assert.Equal("on", setting.musicIcon.sprite.name);

        // Toggling from on writes 1 to Music and to Sound, so 1 stands for muted, and both audio
        // sources mute.
        Run("Setting.ToggleMusic", "Setting.ToggleSound");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(AudioManager.Instance.background.mute && AudioManager.Instance.uiClick.mute);
        Assert.True(setting._offText[0].activeSelf && !setting._onText[1].activeSelf);

        // The relaunch reads the preferences back: both icons show "off" and the sources start
        // muted.
        Launch(false);
        Run("wait 5", "MapMenu.OpenSetting");
        setting = Find<Setting>();
        Assert.Equal("off", setting.musicIcon.sprite.name);
        Assert.Equal("off", setting.soundIcon.sprite.name);
        Assert.True(AudioManager.Instance.background.mute && AudioManager.Instance.uiClick.mute);
    }

    [Fact]
    public void SoundPlaysOnItsSourceUnlessMuted()
    {
        // A played sound prints as "[sound] source: clip"; after SetSoundState(false) nothing is
        // printed.
        Assert.Contains("[sound] uiClick: click", Run("MapMenu.OpenAchievement"));
        AudioManager.Instance.SetSoundState(false);
        Assert.Equal("", Run("MapMenu.OpenAchievement"));
    }
}
