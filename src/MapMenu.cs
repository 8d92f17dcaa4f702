/*
 * Runs the map screen. It shows one of the shop, achievement, purchase or setting panels at a
 * time, unlocks mission buttons from saved flags, shows the chosen mission's text and starts
 * gameplay with it. Every Open method first hides all four panels, then shows its own and plays a
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapMenu : MonoBehaviour 
{
	public GameObject shopPanel;
	public GameObject achievementPanel;
	public GameObject purchasePanel;
	public GameObject settingPanel;

	public GameObject playButton;

	public GameObject[]  missionElement;
	public Text         missionLabel;
	public Text			missionLongInfo;
	public Text			missionShortInfo;

	private MissionData _currentMission;
	// Use this for initialization
	void Start () 
	{
		LoadMissionActive();

		_currentMission = new MissionData();

	    missionLabel.text = string.Empty;
		missionShortInfo.text = string.Empty;
		missionLongInfo.text = "Select Mission To Start";
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OpenShop()
	{
		HidenAllPanel();
		shopPanel.SetActive(true);

		AudioManager.Instance.PlayClick();
	}

	public void OpenAchievement()
	{
		HidenAllPanel ();
		achievementPanel.SetActive (true);


		AudioManager.Instance.PlayClick();
	}

	public void OpenPurchase(int menuIndex)
	{

		HidenAllPanel ();
		purchasePanel.SetActive (true);

		AudioManager.Instance.PlayClick();

		// 0 opens the bank view; any other value opens the exchange view.
		if(menuIndex == 0)
		{
			purchasePanel.GetComponent<Purchase>().ChooseBankPanel();
		}
		else
		{
			purchasePanel.GetComponent<Purchase>().ChooseExchangePanel();

		}
	}

	public void OpenSetting()
	{
		HidenAllPanel ();
		settingPanel.SetActive (true);

		AudioManager.Instance.PlayClick();
	}

	private void HidenAllPanel()
	{
		shopPanel.SetActive (false);
		achievementPanel.SetActive (false);
		purchasePanel.SetActive (false);
		settingPanel.SetActive (false);
	}

	/// <summary>
	/// Element 0 is always shown. Element n is then shown while the saved key "Mission"+n reads 1,
	/// stopping at the first other value or the array end. Example: Mission1 = 1 and Mission2 = 0
	/// show elements 0 and 1.
	/// </summary>
	public void LoadMissionActive()
	{
		int currentIndex = 0;
		int isActive = 1;
		do
		{
			missionElement[currentIndex].SetActive(true);

			currentIndex++;

			isActive = PlayerPrefs.GetInt("Mission"+currentIndex.ToString(),0);
		}
		while(isActive == 1 && currentIndex < missionElement.Length);
		
	}

	public void LoadMissionInfo(int _index)
	{
		AudioManager.Instance.PlayClick();

		playButton.SetActive(true);

		_currentMission.LoadMissionByID(_index);

		missionLabel.text = "Mission "+_currentMission.missionIndex.ToString();
		missionShortInfo.text = _currentMission.shortDescription.ToString();
		missionLongInfo.text = _currentMission.longDescriptsion.ToString();
	}

	public void Play()
	{
		AudioManager.Instance.PlayClick();

		// Saves the selected mission under "CurrentMission" before loading the "GamePlay" scene,
		// so the choice outlives the scene change.
		PlayerPrefs.SetInt("CurrentMission", _currentMission.missionIndex);

		Application.LoadLevel ("GamePlay");
	}


}
