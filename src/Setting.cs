/*
 * Controls music and sound switches stored in PlayerPrefs under "Music" and "Sound", where 0 means
 * on and 1 means off. An unset key reads as 0, so both start on. LoadInfo applies the saved state
 * to the icons, labels and AudioManager at start. Each Toggle flips the stored value and updates
 * those same three things.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour 
{
	/// <summary>
	/// In both arrays, index 0 is the music label and index 1 the sound label.
	/// </summary>
	public GameObject[] _onText;
	public GameObject[] _offText;

	public Sprite _onState;
	public Sprite _offState;

	public Image musicIcon;
	public Image soundIcon;

	// Use this for initialization
	void Start () 
	{
		LoadInfo();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	private void LoadInfo()
	{
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			musicIcon.sprite = _onState;
			_onText[0].SetActive(true);
			_offText[0].SetActive(false);

			AudioManager.Instance.SetMusicState(true);
		}
		else
		{
			musicIcon.sprite = _offState;
			_onText[0].SetActive(false);
			_offText[0].SetActive(true);

			AudioManager.Instance.SetMusicState(false);
		}

		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			soundIcon.sprite = _onState;
			_onText[1].SetActive(true);
			_offText[1].SetActive(false);

			AudioManager.Instance.SetSoundState(true);
		}
		else
		{
			soundIcon.sprite = _offState;
			_onText[1].SetActive(false);
			_offText[1].SetActive(true);

			AudioManager.Instance.SetSoundState(false);
		}
	}

	public void ToggleMusic()
	{
		AudioManager.Instance.PlayClick();
		
		// Branches on the saved value rather than the icon, so the toggle always flips what was
		// stored.
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			musicIcon.sprite = _offState;
			_onText[0].SetActive(false);
			_offText[0].SetActive(true);
			AudioManager.Instance.SetMusicState(false);

			PlayerPrefs.SetInt("Music", 1);
		}
		else
		{
			musicIcon.sprite = _onState;
			_onText[0].SetActive(true);
			_offText[0].SetActive(false);

			AudioManager.Instance.SetMusicState(true);

			PlayerPrefs.SetInt("Music", 0);
		}
	}

	public void ToggleSound()
	{
		AudioManager.Instance.PlayClick();
		
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			soundIcon.sprite = _offState;
			_onText[1].SetActive(false);
			_offText[1].SetActive(true);
			AudioManager.Instance.SetSoundState(false);

			PlayerPrefs.SetInt("Sound", 1);
		}
		else
		{
			soundIcon.sprite = _onState;
			_onText[1].SetActive(true);
			_offText[1].SetActive(false);

			AudioManager.Instance.SetSoundState(true);

			PlayerPrefs.SetInt("Sound", 0);
		}
	}

	/// <summary>
	/// Only hides this panel; the toggles have already written their values.
	/// </summary>
	public void QuitSetting()
	{
		AudioManager.Instance.PlayClick();

		this.gameObject.SetActive(false);
	}
}
