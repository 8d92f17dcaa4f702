/*
 * Keeps one UIState across scene loads, reachable through Instance and starting in WELCOME.
 */
using UnityEngine;

public class UIState : MonoBehaviour 
{
	public enum UI_STATE
	{
		WELCOME,HOME,GAMEPLAY
	}

	public UI_STATE currenState;

	private static UIState _instance;
	public static UIState Instance
	{
		get
		{
			return _instance;
		}
	}
	// Use this for initialization
	void Awake () 
	{
		// When more than one UIState exists, this one destroys itself before touching _instance.
		if(FindObjectsOfType(typeof(UIState)).Length > 1)
		{
			Destroy(this.gameObject);
			return;
		}

		if(_instance != null && _instance != this)
		{
			Destroy(gameObject);
		}
		else
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);

			currenState = UI_STATE.WELCOME;
		}
	}

}
