/*
 * Runs the shop: three tabs of heroes, guns and boost items described by inspector-filled ShopItem
 * lists, a shared purchase dialog, and equip buttons. Update redraws the balances and every item's
 * buttons from GameData each frame, so the purchase and equip methods only change GameData. Buying
 * takes two steps. BuyHero, BuyGun or BuyItem fill the dialog and remember the selected entry and
 * its index. BuyProduct then checks the entry's type and runs the matching ProcessBuy method,
 * which charges the price in its currency and records ownership.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Describes one shop entry, set up in the inspector. Its position in its list is the index used
/// with GameData keys "hero", "gun" or "item" and with ShopSprite icons.
/// </summary>
[System.Serializable]
public class ShopItem
{
	public enum UnitType
	{
		COIN, CASH
	}
	/// <summary>
	/// Chooses whether unitValue is paid from cash or from coin.
	/// </summary>
	public UnitType currentUnitType;

	public int unitValue ;

	public enum ItemType
	{
		HERO,GUN, BOOST	
	};

	public ItemType currentItemType;

	public bool isBuy;
	public int total;

	public GameObject equipButton;
	public GameObject buyButton;
	public string itemName;


	public Text valueText;
}

public class ShopManager: MonoBehaviour 
{

	
	
	public GameObject ListViewRoot;
	public GameObject heroList;
	public GameObject gunList;
	public GameObject itemList;

	public Sprite tabFocus;
	public Sprite tabHiden;

	public GameObject heroTab;
	public GameObject gunTab;
	public GameObject itemTab;


	public List<ShopItem> heroDataList;
	public List<ShopItem>gunDataList ;

	public List<ShopItem> itemDataList ;

	/// <summary>
	/// itemSelect and currentItemIndex are set together by the Buy methods and read together by
	/// BuyProduct and the ProcessBuy methods.
	/// </summary>
	private ShopItem itemSelect;

	public GameObject gunPurchasePanel;
	public GameObject itemPurchasePanel;

	
	private int currentItemIndex = 0;

	public PurchaseMenu purchaseMenu;
	// Use this for initialization
	void Start () 
	{
		// WarningBoard holds the equip-limit message. Opening the hero tab here also plays a
		// click.
		WarningBoard.SetActive (false);

		ChooseHeroTab();
	}
	
	// Update is called once per frame
	void Update () 
	{

		UpdateShopInfo();



	}

	public void QuitShop()
	{
		this.gameObject.SetActive(false);
		AudioManager.Instance.PlayClick();
	}
	
	public void ChooseHeroTab()
	{
		AudioManager.Instance.PlayClick();

		// Pointing the ScrollRect at the visible list makes scrolling move that list.
		ListViewRoot.GetComponent<ScrollRect>().content = heroList.GetComponent<RectTransform>();
		
		heroList.SetActive(true);
		gunList.SetActive(false);
		itemList.SetActive(false);
		
		heroTab.GetComponent<Image>().sprite = tabFocus;
		gunTab.GetComponent<Image>().sprite = tabHiden;
		itemTab.GetComponent<Image>().sprite = tabHiden;
	}

	public void ChooseGunTab()
	{
		AudioManager.Instance.PlayClick();

	    ListViewRoot.GetComponent<ScrollRect>().content = gunList.GetComponent<RectTransform>();
		
		heroList.SetActive(false);
		gunList.SetActive(true);
		itemList.SetActive(false);
		
		heroTab.GetComponent<Image>().sprite = tabHiden;
		gunTab.GetComponent<Image>().sprite = tabFocus;
		itemTab.GetComponent<Image>().sprite = tabHiden;
	}

	public void ChooseItemTab()
	{
		AudioManager.Instance.PlayClick();

		ListViewRoot.GetComponent<ScrollRect>().content = itemList.GetComponent<RectTransform>();

		heroList.SetActive(false);
		gunList.SetActive(false);
		itemList.SetActive(true);

		heroTab.GetComponent<Image>().sprite = tabHiden;
		gunTab.GetComponent<Image>().sprite = tabHiden;
		itemTab.GetComponent<Image>().sprite = tabFocus;
	}
	[SerializeField]
	private GameObject WarningBoard;
	/// <summary>
	/// Called every frame from Update. An owned flag of 0 shows the buy button; any other value
	/// shows the equip button, labelled by the equip flag. Boost items use their stored count
	/// instead: the count appears in valueText and a count of 0 counts as not owned.
	/// </summary>
	public void UpdateShopInfo()
	{


		purchaseMenu.UpdateCoin();
		purchaseMenu.UpdateCash();

		//hero
		for(int i=0; i<heroDataList.Count; i++)
		{
			if(GameData.GetItemStatus("hero",i) == 0)
			{
				heroDataList[i].equipButton.SetActive(false);
				heroDataList[i].buyButton.SetActive(true);				
			}
			else
			{
				heroDataList[i].equipButton.SetActive(true);
				heroDataList[i].buyButton.SetActive(false);

				// An equip flag of 0 means not chosen. Heroes read "select"/"selected", while guns
				// and items read "equip"/"equiped".
				if(GameData.GetEquipItemStatus("hero",i) == 0)
				{
					heroDataList[i].equipButton.transform.Find("Text").GetComponent<Text>().text = "select";				
				}
				else
				{
					heroDataList[i].equipButton.transform.Find("Text").GetComponent<Text>().text = "selected";
				}
			}
		}


		//for gun
		for(int i=0; i<gunDataList.Count; i++)	
		{
			if(GameData.GetItemStatus("gun",i) == 0)
			{
				gunDataList[i].equipButton.SetActive(false);
				gunDataList[i].buyButton.SetActive(true);				
			}
			else
			{
				gunDataList[i].equipButton.SetActive(true);
				gunDataList[i].buyButton.SetActive(false);

				if(GameData.GetEquipItemStatus("gun",i) == 0)
				{
					gunDataList[i].equipButton.transform.Find("Text").GetComponent<Text>().text = "equip";				
				}
				else
				{
					gunDataList[i].equipButton.transform.Find("Text").GetComponent<Text>().text = "equiped";
				}
			}
		}

		//for item

		for(int i=0; i<itemDataList.Count; i++)
		{
			itemDataList[i].valueText.text = GameData.GetValueItemStatus("item",i).ToString();

			if(GameData.GetValueItemStatus("item",i) == 0)
			{
				itemDataList[i].equipButton.SetActive(false);
				itemDataList[i].buyButton.SetActive(true);				
			}
			else
			{
				// Owned boost items keep the buy button visible beside the equip button.
				itemDataList[i].equipButton.SetActive(true);
				itemDataList[i].buyButton.SetActive(true);

				if(GameData.GetEquipItemStatus("item",i) == 0)
				{
					itemDataList[i].equipButton.transform.Find("Text").GetComponent<Text>().text = "equip";				
				}
				else
				{
					itemDataList[i].equipButton.transform.Find("Text").GetComponent<Text>().text = "equiped";
				}
			}
		}

	}

	/// <summary>
	/// Opens the shared purchase dialog for a gun. The dialog's parts are found by the child names
	/// "Item/Icon", "Item/name", "CashIcon" and "cashValue", so renaming them in the scene breaks
	/// these lookups. Purchase icon 0 is used for cash prices and 1 for coin prices.
	/// </summary>
	public void BuyGun(int _index)
	{
		AudioManager.Instance.PlayClick();

		gunPurchasePanel.SetActive(true);

		itemSelect = gunDataList[_index];

		gunPurchasePanel.transform.Find("Item").Find("Icon").GetComponent<Image>().sprite = ShopSprite.Instance.GetGunIcon(_index);
		gunPurchasePanel.transform.Find("Item").Find("Icon").GetComponent<Image>().SetNativeSize();

		if(gunDataList[_index].currentUnitType == ShopItem.UnitType.CASH)
		{
			gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().sprite = ShopSprite.Instance.GetPurchaseIcon(0);
		}
		else
		{
			gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().sprite = ShopSprite.Instance.GetPurchaseIcon(1);
		}
		gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().SetNativeSize();

		gunPurchasePanel.transform.Find("Item").Find("name").GetComponent<Text>().text = gunDataList[_index].itemName;
		gunPurchasePanel.transform.Find("cashValue").GetComponent<Text>().text = gunDataList[_index].unitValue.ToString();

		currentItemIndex = _index;
	}

	/// <summary>
	/// Same steps as BuyGun for boost items, on the same dialog object.
	/// </summary>
	public void BuyItem(int _index)
	{
		AudioManager.Instance.PlayClick();

		gunPurchasePanel.SetActive(true);

		itemSelect = itemDataList[_index];

		gunPurchasePanel.transform.Find("Item").Find("Icon").GetComponent<Image>().sprite = ShopSprite.Instance.GetItemIcon(_index);
		gunPurchasePanel.transform.Find("Item").Find("Icon").GetComponent<Image>().SetNativeSize();

		if(itemDataList[_index].currentUnitType == ShopItem.UnitType.CASH)
		{
			gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().sprite = ShopSprite.Instance.GetPurchaseIcon(0);
		}
		else
		{
			gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().sprite = ShopSprite.Instance.GetPurchaseIcon(1);
		}
		gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().SetNativeSize();

		gunPurchasePanel.transform.Find("Item").Find("name").GetComponent<Text>().text = itemDataList[_index].itemName;
		gunPurchasePanel.transform.Find("cashValue").GetComponent<Text>().text = itemDataList[_index].unitValue.ToString();

		currentItemIndex = _index;
	}

	/// <summary>
	/// Same steps for heroes.
	/// </summary>
	public void BuyHero(int _index)
	{
		AudioManager.Instance.PlayClick();

		gunPurchasePanel.SetActive(true);
		
		itemSelect = heroDataList[_index];
		
		gunPurchasePanel.transform.Find("Item").Find("Icon").GetComponent<Image>().sprite = ShopSprite.Instance.GetHeroIcon(_index);
		gunPurchasePanel.transform.Find("Item").Find("Icon").GetComponent<Image>().SetNativeSize();
		
		if(heroDataList[_index].currentUnitType == ShopItem.UnitType.CASH)
		{
			gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().sprite = ShopSprite.Instance.GetPurchaseIcon(0);
		}
		else
		{
			gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().sprite = ShopSprite.Instance.GetPurchaseIcon(1);
		}

		gunPurchasePanel.transform.Find("CashIcon").GetComponent<Image>().SetNativeSize();
		
		gunPurchasePanel.transform.Find("Item").Find("name").GetComponent<Text>().text = heroDataList[_index].itemName;
		gunPurchasePanel.transform.Find("cashValue").GetComponent<Text>().text = heroDataList[_index].unitValue.ToString();
		
		currentItemIndex = _index;
	}

	/// <summary>
	/// Closes the dialog; the ProcessBuy methods also call it after a successful purchase.
	/// </summary>
	public void EndBuy()
	{
		AudioManager.Instance.PlayClick();

		gunPurchasePanel.SetActive(false);
	}

	/// <summary>
	/// Toggles a gun's equip flag. Equipping is refused with the warning once weaponEquipedNumber
	/// reaches 3; with 2 equipped, a third is allowed and the count becomes 3. Unequipping lowers
	/// the count, clamped to 0–3.
	/// </summary>
	public void EquipGun(int _index)
	{
		AudioManager.Instance.PlayClick();

		if(GameData.GetEquipItemStatus("gun",_index) == 0)
		{
			if(GameData.weaponEquipedNumber < 3)
			{
				GameData.weaponEquipedNumber ++;
				GameData.EquipItem("gun",_index, 1);
			}
			else
			{
				WarningBoard.SetActive(true);	
			}
		}
		else
		{

			GameData.weaponEquipedNumber = Mathf.Clamp(GameData.weaponEquipedNumber - 1,0, 3);
			GameData.EquipItem("gun",_index, 0);
		}
	}

	public void CloseWarningBoard()
	{
		WarningBoard.SetActive(false);
	}

	/// <summary>
	/// Same rule as EquipGun, with a limit of 10 for boost items.
	/// </summary>
	public void EquipItem(int _index)
	{
		AudioManager.Instance.PlayClick();

		if(GameData.GetEquipItemStatus("item",_index) == 0)
		{
			if(GameData.itemsEquipedNumber < 10)
			{
				GameData.itemsEquipedNumber ++;
				GameData.EquipItem("item",_index, 1);
			}
			else
			{
				WarningBoard.SetActive(true);	
			}
		}
		else
		{
			GameData.itemsEquipedNumber = Mathf.Clamp(GameData.itemsEquipedNumber - 1,0, 10);
			GameData.EquipItem("item",_index, 0);
		}
	}

	/// <summary>
	/// Heroes 0 and 1 exclude each other: equipping one clears the other. Tapping the hero that is
	/// already equipped, or any other index, changes nothing.
	/// </summary>
	public void EquipHero(int _index)
	{
		AudioManager.Instance.PlayClick();

		if(_index == 0 && GameData.GetEquipItemStatus("hero",_index) == 0)
		{
			GameData.EquipItem("hero",0, 1);
			GameData.EquipItem("hero",1, 0);
		}
		
		if(_index == 1 && GameData.GetEquipItemStatus("hero",_index) == 0)
		{
			GameData.EquipItem("hero",1, 1);
			GameData.EquipItem("hero",0, 0);
		}
	}


	/// <summary>
	/// Needs itemSelect to have been set by a Buy method. The item type, not the open tab, decides
	/// which list currentItemIndex indexes.
	/// </summary>
	public void BuyProduct()
	{
		AudioManager.Instance.PlayClick();

		if(itemSelect.currentItemType == ShopItem.ItemType.GUN)
		{
			ProcessBuyGun();
		}
		else if(itemSelect.currentItemType == ShopItem.ItemType.BOOST)
		{
			ProcessBuyItem();
		}
		else if(itemSelect.currentItemType == ShopItem.ItemType.HERO)
		{
			ProcessBuyHero();
		}
	}

	/// <summary>
	/// The balance must be at least the price. Example: a price of 500 with 600 cash buys the hero
	/// and leaves 100. Ownership is recorded, the price is subtracted as a negative AddCash, and
	/// the dialog closes. With too little money only a debug message is logged and the dialog stays
	/// open.
	/// </summary>
	public void ProcessBuyHero()
	{
		AudioManager.Instance.PlayClick();

		//if buy hero by cash
		if(heroDataList[currentItemIndex].currentUnitType == ShopItem.UnitType.CASH)
		{
			if(GameData.GetCash() >= heroDataList[currentItemIndex].unitValue )
			{
				GameData.BuyItem("hero",currentItemIndex, 1);
				GameData.AddCash(- heroDataList[currentItemIndex].unitValue );
				EndBuy();
			}
			else
			{
				Debug.Log("no enough cash");
			}
		}
		//if buy hero by coin
		else if(heroDataList[currentItemIndex].currentUnitType == ShopItem.UnitType.COIN)
		{
			if(GameData.GetCoin() >= heroDataList[currentItemIndex].unitValue )
			{
				GameData.BuyItem("hero",currentItemIndex, 1);
				GameData.AddCoin(- heroDataList[currentItemIndex].unitValue );
				EndBuy();
			}
			else
			{
				Debug.Log("no enough coin");
			}
		}
	}

	/// <summary>
	/// Same checks and order as ProcessBuyHero, for guns.
	/// </summary>
	public void ProcessBuyGun()
	{
		AudioManager.Instance.PlayClick();

		//if buy gun by cash
		if(gunDataList[currentItemIndex].currentUnitType == ShopItem.UnitType.CASH)
		{
			if(GameData.GetCash() >= gunDataList[currentItemIndex].unitValue )
			{
				GameData.BuyItem("gun",currentItemIndex, 1);
				GameData.AddCash(-gunDataList[currentItemIndex].unitValue );
				EndBuy();
			}
			else
			{
				Debug.Log("no enough cash");
			}
		}
		//if buy gun by coin
		else if(gunDataList[currentItemIndex].currentUnitType == ShopItem.UnitType.COIN)
		{
			if(GameData.GetCoin() >= gunDataList[currentItemIndex].unitValue )
			{
				GameData.BuyItem("gun",currentItemIndex, 1);
				GameData.AddCoin(-gunDataList[currentItemIndex].unitValue );
				EndBuy();
			}
			else
			{
				Debug.Log("no enough coin");
			}
		}
	}

	/// <summary>
	/// Same as the other purchases, but it also calls SetValueItem with 1. UpdateShopInfo reads
	/// that value through GetValueItemStatus to decide whether a boost counts as owned.
	/// </summary>
	public void ProcessBuyItem()
	{
		AudioManager.Instance.PlayClick();

		//if buy item by cash
		if(itemDataList[currentItemIndex].currentUnitType == ShopItem.UnitType.CASH)
		{
			if(GameData.GetCash() >= itemDataList[currentItemIndex].unitValue )
			{
				GameData.BuyItem("item",currentItemIndex, 1);
				GameData.AddCash(- itemDataList[currentItemIndex].unitValue );
				GameData.SetValueItem("item",currentItemIndex, 1);
				EndBuy();
			}
			else
			{
				Debug.Log("no enough cash");
			}
		}
		//if buy item by coin
		else if(itemDataList[currentItemIndex].currentUnitType == ShopItem.UnitType.COIN)
		{
			if(GameData.GetCoin() >= itemDataList[currentItemIndex].unitValue )
			{
				GameData.BuyItem("item",currentItemIndex, 1);
				GameData.AddCoin(- itemDataList[currentItemIndex].unitValue );
				GameData.SetValueItem("item",currentItemIndex, 1);
				EndBuy();
			}
			else
			{
				Debug.Log("no enough coin");
			}
		}
	}

}
