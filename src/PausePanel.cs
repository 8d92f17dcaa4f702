/*
 * Fills the pause screen from the current mission when it starts. It hides the helicopter object
 * and shows the short description and target icon. For destroy-target missions only, it also shows
 * progress as done/total, e.g. "3/10".
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour 
{
	public Text missionText;
	public Text missionProgress;
	public Image targetIcon;

	// Use this for initialization
	void Start () 
	{
		AudioManager.Instance.hellicopter.SetActive(false);

		missionText.text = MissionManager.missionData.shortDescription;

		if(MissionManager.missionData.currentMissionType == MissionData.MISSION_TYPE.DESTROY_TARGET )
		{
			missionProgress.text = MissionManager.targetProgress +"/"+MissionManager.missionData.missionTotalTarget;
		}
		else
		{
			missionProgress.text = string.Empty;
		}

		targetIcon.sprite = MisionSprite.Instance.GetMissionIcon(MissionManager.missionData.targetName) ;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
