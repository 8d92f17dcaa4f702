/*
 * Shows the player's coin and cash balances from GameData. UseCoin and UseCash pass their amount
 * straight to GameData, then refresh the matching label. ShopManager calls UpdateCoin and
 * UpdateCash every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseMenu : MonoBehaviour 
{
	public Text coinValue;
	public Text cashValue;

	public GameObject purchasePanel;

	// Use this for initialization
	void Start () 
	{
		UpdateCoin();
		UpdateCash();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void UseCoin(int _value)
	{
		GameData.AddCoin(_value);
		UpdateCoin();
	}

	public void UseCash(int _value)
	{
		GameData.AddCash(_value);
		UpdateCash();
	}

	public void UpdateCoin()
	{
		coinValue.text = GameData.GetCoin().ToString();
	}

	public void UpdateCash()
	{
		cashValue.text = GameData.GetCash().ToString();
	}

	public void ShowPurchasePanel()
	{
		AudioManager.Instance.PlayClick();

		purchasePanel.SetActive(true);
	}

	public void HidenPurchasePanel()
	{
		AudioManager.Instance.PlayClick();

		purchasePanel.SetActive(false);
	}
}
