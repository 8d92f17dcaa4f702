/*
 * Sets up a gameplay scene. In Awake it spawns the hero whose equip flag is set, checking hero 0
 * first, registers itself in Scripts, marks the UI state as gameplay and loads the current
 * mission. In Start it begins the game and switches the music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelScripts : MonoBehaviour
{
    //Prefas item
    public GameObject helicopter;
    public GameObject _Tommy;
    public GameObject _Marry;
    public GameObject[] _background;


    private void Awake()
    {
        Application.targetFrameRate = 60;
        if (GameData.GetEquipItemStatus("hero", 0) == 1)
        {
            Instantiate(_Tommy, Vector3.zero, transform.rotation);
        }
        else if (GameData.GetEquipItemStatus("hero", 1) == 1)
        {
            Instantiate(_Marry, Vector3.zero, transform.rotation);
        }
        Scripts.levelScript = this;
        UIState.Instance.currenState = UIState.UI_STATE.GAMEPLAY;
        MissionManager.LoadMissionProgress(PlayerPrefs.GetInt("CurrentMission"));
        // Even mission indexes show the first background and odd ones show the second; for
        // example, mission 3 shows element 1.
        _background[MissionManager.missionData.missionIndex % 2].SetActive(true);
    }

    private void Start()
    {
        Scripts.interfaceScript.StartGame();
        AudioManager.Instance.PlayMainMusic(1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void HelicopterAppear()
    {
        helicopter.SetActive(true);
        helicopter.transform.position = new Vector3(Camera.main.transform.position.x - 3, 9, 0);
    }
}
