// The scenes "Home" and "GamePlay", built as the scene assets would be: each object and field that the scripts read.
// Art is a blank placeholder: a Sprite or an AudioClip is just a name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Static, so it keeps the last printed direction across loads of GamePlay; it starts at NONE,
    /// the enum's first value, so NONE is never the first direction printed.
    /// </summary>
    static TouchPosition lastDirection;

    public static void Register()
    {
        // LoadScene runs these builders by name; a name not registered here fails with
        // KeyNotFoundException.
        Host.scenes["Home"] = Home;
        Host.scenes["GamePlay"] = GamePlay;
    }

    static GameObject Child(Transform parent, string name, bool active = true)
    {
        // Each object gets a RectTransform, is moved from the roots under its parent, then takes
        // its active state; while a scene is built, Host.loading is set, so SetActive calls no
        // OnEnable or OnDisable here.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Child(parent, name, active).AddComponent<T>();
    }

    static Text Label(Transform parent, string name)
    {
        return Add<Text>(parent, name);
    }

    static Sprite[] Sprites(params string[] names)
    {
        // Art is only a named Sprite, so Show prints that name in brackets.
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    static void Home()
    {
        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        // Fills AudioManager by the types of its public fields: each AudioSource field gets a
        // child object named after the field, each AudioClip a clip of that name, each AudioClip[]
        // three clips such as name0, name1, name2; fields of other types are left alone.
        foreach (FieldInfo f in typeof(AudioManager).GetFields())
        {
            if (f.FieldType == typeof(AudioSource)) f.SetValue(audio, Add<AudioSource>(audio.transform, f.Name));
            if (f.FieldType == typeof(AudioClip)) f.SetValue(audio, new AudioClip { name = f.Name });
            if (f.FieldType == typeof(AudioClip[])) f.SetValue(audio, Enumerable.Range(0, 3).Select(i => new AudioClip { name = f.Name + i }).ToArray());
        }
        // hellicopter is a GameObject field, which the loop leaves unset.
        audio.hellicopter = Child(audio.transform, "hellicopter");

        new GameObject("UIState").AddComponent<UIState>();
        new GameObject("MisionSprite").AddComponent<MisionSprite>().missionSprite =
            Sprites("CASH", "CLOCK", "COINS", "FLAG", "GAS_BOXES", "GREEN_BOXS", "GREEN_COINS", "RED_BOXS", "ZOMBIES", "BOSS");
        ShopSprite shopSprite = new GameObject("ShopSprite").AddComponent<ShopSprite>();
        // Guns and heroes are listed in the same order as the rows built in Shop below.
        shopSprite.gunSprite = Sprites("Pistol", "Shotgun", "Rifle", "Sniper", "Rocket");
        shopSprite.itemSprite = Sprites("Medkit", "Grenade", "Armor");
        shopSprite.heroSprite = Sprites("Tommy", "Marry");
        // Index 0 is cash and 1 is coin, the order that GetPurchaseIcon's comment gives.
        shopSprite.purchaseSprite = Sprites("cash", "coin");

        // Every UI panel of Home hangs under this Canvas root.
        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>().transform;
        HomeManager home = new GameObject("HomeManager").AddComponent<HomeManager>();
        // The loading bar starts hidden and empty: FullBar's fill of 0 would show as "fill 0.00".
        home.loadingBar = Child(canvas, "LoadingBar", false);
        home.fullBar = Add<Image>(home.loadingBar.transform, "FullBar");
        home.fullBar.fillAmount = 0;

        PurchaseMenu purchaseMenu = Add<PurchaseMenu>(canvas, "TopMenu", false);
        purchaseMenu.coinValue = Label(purchaseMenu.transform, "Coin");
        purchaseMenu.cashValue = Label(purchaseMenu.transform, "Cash");
        home.topMenu = purchaseMenu.gameObject;

        MapMenu map = Add<MapMenu>(canvas, "MapMenu", false);
        home.mapMenu = map.gameObject;
        // Five mission slots, Mission1 to Mission5, all hidden at first.
        map.missionElement = Enumerable.Range(1, 5).Select(i => Child(map.transform, "Mission" + i, false)).ToArray();
        map.missionLabel = Label(map.transform, "MissionLabel");
        map.missionShortInfo = Label(map.transform, "MissionShortInfo");
        map.missionLongInfo = Label(map.transform, "MissionLongInfo");
        map.playButton = Child(map.transform, "PlayButton", false);

        MasterCenter_IOS master = new GameObject("MasterCenter_IOS").AddComponent<MasterCenter_IOS>();
        // The rate button sits in the map menu, though MasterCenter_IOS is a root of its own.
        master.RateButton = Child(map.transform, "RateButton");
        master.purchaseMenu = purchaseMenu;

        IAPManager iap = new GameObject("IAPManager").AddComponent<IAPManager>();
        // Product ids and values pair by index: cash_pack_medium goes with 300.
        iap.ProductListConsume = new List<string> { "cash_pack_small", "cash_pack_medium", "cash_pack_large" };
        iap.ProductListValues = new List<int> { 100, 300, 1000 };
        iap.purchaseMenu = purchaseMenu;

        map.shopPanel = Shop(canvas, purchaseMenu);
        map.achievementPanel = Child(canvas, "AchievementPanel", false);

        Purchase purchase = Add<Purchase>(canvas, "PurchasePanel", false);
        purchase.bankPanel = Child(purchase.transform, "BankPanel");
        purchase.exchangePanel = Child(purchase.transform, "ExchangePanel");
        // The map menu and the top menu open one and the same purchase panel object.
        map.purchasePanel = purchaseMenu.purchasePanel = purchase.gameObject;

        Setting setting = Add<Setting>(canvas, "SettingPanel", false);
        // Index 0 is music and 1 is sound in both arrays, matching the two icons below.
        setting._onText = new[] { Child(setting.transform, "MusicOn"), Child(setting.transform, "SoundOn") };
        setting._offText = new[] { Child(setting.transform, "MusicOff"), Child(setting.transform, "SoundOff") };
        setting._onState = new Sprite { name = "on" };
        setting._offState = new Sprite { name = "off" };
        setting.musicIcon = Add<Image>(setting.transform, "MusicIcon");
        setting.soundIcon = Add<Image>(setting.transform, "SoundIcon");
        map.settingPanel = setting.gameObject;
    }

    static GameObject Shop(Transform canvas, PurchaseMenu purchaseMenu)
    {
        ShopManager shop = Add<ShopManager>(canvas, "ShopPanel", false);
        shop.purchaseMenu = purchaseMenu;
        // The three lists sit under the ListView's object, beside the three tabs.
        shop.ListViewRoot = Add<ScrollRect>(shop.transform, "ListView").gameObject;
        shop.heroList = Child(shop.ListViewRoot.transform, "HeroList");
        shop.gunList = Child(shop.ListViewRoot.transform, "GunList");
        shop.itemList = Child(shop.ListViewRoot.transform, "ItemList");
        shop.tabFocus = new Sprite { name = "tabFocus" };
        shop.tabHiden = new Sprite { name = "tabHiden" };
        shop.heroTab = Add<Image>(shop.transform, "HeroTab").gameObject;
        shop.gunTab = Add<Image>(shop.transform, "GunTab").gameObject;
        shop.itemTab = Add<Image>(shop.transform, "ItemTab").gameObject;

        // Each entry builds its row under its list; a price pairs with a unit, so Marry costs 50
        // cash while Tommy, like Pistol, costs 0 coins.
        shop.heroDataList = new List<ShopItem> { Item(shop.heroList, "Tommy", ShopItem.ItemType.HERO, ShopItem.UnitType.COIN, 0),
            Item(shop.heroList, "Marry", ShopItem.ItemType.HERO, ShopItem.UnitType.CASH, 50) };
        shop.gunDataList = new List<ShopItem> { Item(shop.gunList, "Pistol", ShopItem.ItemType.GUN, ShopItem.UnitType.COIN, 0),
            Item(shop.gunList, "Shotgun", ShopItem.ItemType.GUN, ShopItem.UnitType.COIN, 200),
            Item(shop.gunList, "Rifle", ShopItem.ItemType.GUN, ShopItem.UnitType.CASH, 20),
            Item(shop.gunList, "Sniper", ShopItem.ItemType.GUN, ShopItem.UnitType.COIN, 500),
            Item(shop.gunList, "Rocket", ShopItem.ItemType.GUN, ShopItem.UnitType.CASH, 80) };
        shop.itemDataList = new List<ShopItem> { Item(shop.itemList, "Medkit", ShopItem.ItemType.BOOST, ShopItem.UnitType.COIN, 50),
            Item(shop.itemList, "Grenade", ShopItem.ItemType.BOOST, ShopItem.UnitType.CASH, 5),
            Item(shop.itemList, "Armor", ShopItem.ItemType.BOOST, ShopItem.UnitType.COIN, 100) };

        // The dialog's icon and labels are set to no field; they exist only as children named
        // Item/Icon, Item/name, CashIcon and cashValue.
        shop.gunPurchasePanel = Child(shop.transform, "PurchaseDialog", false);
        Transform item = Child(shop.gunPurchasePanel.transform, "Item").transform;
        Add<Image>(item, "Icon");
        Label(item, "name");
        Add<Image>(shop.gunPurchasePanel.transform, "CashIcon");
        Label(shop.gunPurchasePanel.transform, "cashValue");

        // WarningBoard is a non-public instance field, so it is set by reflection; if the field is
        // missing, GetField gives null and this line throws.
        typeof(ShopManager).GetField("WarningBoard", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(shop, Child(shop.transform, "WarningBoard"));
        return shop.gameObject;
    }

    static ShopItem Item(GameObject list, string name, ShopItem.ItemType type, ShopItem.UnitType unit, int price)
    {
        // One row per item, named after it, with an EquipButton holding a Text, and a BuyButton;
        // only BOOST rows get a Value label, the others leave valueText null.
        Transform row = Child(list.transform, name).transform;
        GameObject equipButton = Child(row, "EquipButton");
        Label(equipButton.transform, "Text");
        return new ShopItem { itemName = name, currentItemType = type, currentUnitType = unit, unitValue = price,
            equipButton = equipButton, buyButton = Child(row, "BuyButton"), valueText = type == ShopItem.ItemType.BOOST ? Label(row, "Value") : null };
    }

    static void GamePlay()
    {
        // The only camera in GamePlay, so Camera.main finds it; it sits at z -10.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        LevelScripts level = new GameObject("LevelScripts").AddComponent<LevelScripts>();
        level.helicopter = new GameObject("Helicopter");
        // The helicopter and both backgrounds start as hidden roots.
        level.helicopter.SetActive(false);
        // Heroes are templates kept out of the scene, so their scripts run only in copies made by
        // Instantiate.
        level._Tommy = Hero("_Tommy");
        level._Marry = Hero("_Marry");
        level._background = new[] { new GameObject("Background0"), new GameObject("Background1") };
        foreach (GameObject background in level._background) background.SetActive(false);

        InterfaceScripts ui = new GameObject("Interface", typeof(RectTransform)).AddComponent<InterfaceScripts>();
        // The mission brief is the panel that InterfaceScripts.StartGame shows.
        PausePanel brief = Add<PausePanel>(ui.transform, "MissionBrief", false);
        brief.missionText = Label(brief.transform, "MissionText");
        brief.missionProgress = Label(brief.transform, "MissionProgress");
        brief.targetIcon = Add<Image>(brief.transform, "TargetIcon");
        ui.pausePanel = brief.gameObject;

        Canvas hud = new GameObject("HUD", typeof(RectTransform)).AddComponent<Canvas>();
        hud.renderMode = RenderMode.ScreenSpaceCamera;
        JoystickController joystick = Add<JoystickController>(hud.transform, "Joystick");
        ((RectTransform)joystick.transform).rect = new Rect { width = 3, height = 3 };
        // With the stub camera (size 5 over a screen 720 high, so 1/72 unit a pixel, centred on
        // 640, 360), the joystick's position (-6, -2) is the screen point (208, 216): (208 − 640)
        // / 72 = −6 and (216 − 360) / 72 = −2.
        joystick.transform.localPosition = new Vector3(-6, -2, 0);
        joystick.imageFocus = Add<Image>(joystick.transform, "ImageFocus").transform;
        joystick.realFocus = Child(joystick.transform, "RealFocus", false);
        joystick.fakeFocus = Child(joystick.transform, "FakeFocus");
        // The handler prints a direction only when it differs from the last one, so a held
        // joystick prints once.
        joystick.OnTouchJoystick += direction =>
        {
            if (direction != lastDirection) Console.WriteLine("joystick: " + direction);
            lastDirection = direction;
        };
    }

    static GameObject Hero(string name)
    {
        GameObject hero = Host.Template(new GameObject(name));
        hero.AddComponent<Animator>();
        hero.AddComponent<AnimatorReseter>();
        string[] parts = { "Body", "Head", "Gun" };
        // Body, Head and Gun stack 0.5 apart, at y 0, 0.5 and 1.
        for (int i = 0; i < parts.Length; i++) Child(hero.transform, parts[i]).transform.localPosition = new Vector3(0, i * 0.5f, 0);
        return hero;
    }
}
