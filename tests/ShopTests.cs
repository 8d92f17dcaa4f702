/*
 * Drives the shop through its commands after the launch that GameTest makes, with the shop opened
 * in the constructor. BuyGun, BuyHero and BuyItem fill the shared purchase panel with one item and
 * its price, and BuyProduct then pays and closes the panel, but only when there is enough money.
 * EquipText reads a shop row's button label, whose values show the state: equip or equiped for
 * guns and boosts, select or selected for heroes. Wallet amounts come from PurchaseMenu.UseCoin
 * and UseCash or from GameData set directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own freshly opened shop.
    /// </summary>
    readonly ShopManager shop;

    public ShopTests()
    {
        Run("MapMenu.OpenShop");
        shop = Find<ShopManager>();
    }

    static string EquipText(ShopItem item)
    {
        return item.equipButton.transform.Find("Text").GetComponent<Text>().text;
    }

    [Fact]
    public void EachTabShowsItsListAndMarksItsTab()
    {
        GameObject[] lists = { shop.heroList, shop.gunList, shop.itemList };
        GameObject[] tabs = { shop.heroTab, shop.gunTab, shop.itemTab };
        string[] clicks = { "ShopManager.ChooseHeroTab", "ShopManager.ChooseGunTab", "ShopManager.ChooseItemTab" };
        // The loop runs from the item tab back to the hero tab, so each click has to switch away
        // from the tab before it.
        for (int i = 2; i >= 0; i--)
        {
            Run(clicks[i]);
            for (int j = 0; j < 3; j++)
            {
                Assert.Equal(i == j, lists[j].activeSelf);
                Assert.Same(i == j ? shop.tabFocus : shop.tabHiden, tabs[j].GetComponent<Image>().sprite);
            }
            // The scroll view's content follows the active list.
            Assert.Same(lists[i].transform, shop.ListViewRoot.GetComponent<ScrollRect>().content);
        }
    }

    [Fact]
    public void BuyingChargesTheRightMoneyOnlyWhenThereIsEnough()
    {
        // Gun 1 costs 200 coins; with no coins, BuyProduct keeps the panel open and the gun stays
        // unbought.
        Run("ShopManager.BuyGun 1", "ShopManager.BuyProduct");
        Assert.True(shop.gunPurchasePanel.activeSelf);
        Assert.Equal("200", shop.gunPurchasePanel.transform.Find("cashValue").GetComponent<Text>().text);
        Assert.Equal("coin", shop.gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().sprite.name);
        Assert.True(shop.gunDataList[1].buyButton.activeSelf);
        Assert.Equal(0, GameData.GetItemStatus("gun", 1));

        // Coins go 250 - 200 = 50, and the 60 cash is kept for the hero.
        Run("PurchaseMenu.UseCoin 250", "PurchaseMenu.UseCash 60", "ShopManager.BuyProduct");
        Assert.False(shop.gunPurchasePanel.activeSelf);
        Assert.Equal("50", Find<PurchaseMenu>().coinValue.text);
        Assert.Equal("equip", EquipText(shop.gunDataList[1]));

        // Hero Marry is priced in cash: 60 → 10, so the hero costs 50.
        Run("ShopManager.BuyHero 1");
        Assert.Equal("Marry", shop.gunPurchasePanel.transform.Find("Item").Find("name").GetComponent<Text>().text);
        Assert.Equal("cash", shop.gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().sprite.name);
        Run("ShopManager.BuyProduct");
        Assert.Equal("10", Cash);
        Assert.Equal("select", EquipText(shop.heroDataList[1]));

        // Boosts stack: two buys take the last 10 cash, the count shows 2, and the buy and equip
        // buttons both stay visible.
        Run("ShopManager.BuyItem 1", "ShopManager.BuyProduct", "ShopManager.BuyItem 1", "ShopManager.BuyProduct");
        Assert.Equal("0", Cash);
        Assert.Equal("2", shop.itemDataList[1].valueText.text);
        Assert.True(shop.itemDataList[1].buyButton.activeSelf && shop.itemDataList[1].equipButton.activeSelf);
    }

    [Fact]
    public void EquippingKeepsToTheGunLimitOneHeroAndTogglesBoosts()
    {
        for (int i = 1; i < 5; i++) GameData.BuyItem("gun", i, 1);
        // Guns 1 to 3 equip without the warning.
        Run("ShopManager.EquipGun 1", "ShopManager.EquipGun 2", "ShopManager.EquipGun 3");
        Assert.Equal("equiped", EquipText(shop.gunDataList[3]));
        GameObject warning = shop.transform.Find("WarningBoard").gameObject;
        Assert.False(warning.activeSelf);

        // Gun 4 is refused, shows the warning board and stays at equip.
        Run("ShopManager.EquipGun 4");
        Assert.True(warning.activeSelf);
        Assert.Equal("equip", EquipText(shop.gunDataList[4]));

        // EquipGun on an equipped gun unequips it, which frees a slot for gun 4.
        Run("ShopManager.CloseWarningBoard", "ShopManager.EquipGun 1", "ShopManager.EquipGun 4");
        Assert.False(warning.activeSelf);
        Assert.Equal("equip", EquipText(shop.gunDataList[1]));
        Assert.Equal("equiped", EquipText(shop.gunDataList[4]));

        GameData.BuyItem("hero", 1, 1);
        // Only one hero is selected at a time, and choosing another deselects the previous one.
        Run("ShopManager.EquipHero 1");
        Assert.Equal("select", EquipText(shop.heroDataList[0]));
        Assert.Equal("selected", EquipText(shop.heroDataList[1]));
        Run("ShopManager.EquipHero 0");
        Assert.Equal("selected", EquipText(shop.heroDataList[0]));
        Assert.Equal("select", EquipText(shop.heroDataList[1]));

        GameData.SetValueItem("item", 0, 1);
        // EquipItem toggles a boost that is held (value 1) between equiped and equip.
        Run("ShopManager.EquipItem 0");
        Assert.Equal("equiped", EquipText(shop.itemDataList[0]));
        Run("ShopManager.EquipItem 0");
        Assert.Equal("equip", EquipText(shop.itemDataList[0]));
    }
}
