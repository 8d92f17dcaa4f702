/*
 * Runs the home scene. It starts the menu music, gives a first-time player the starting gun and
 * hero, and then shows the menus. The menus appear after a timed loading bar while the shared UI
 * state is still WELCOME, and at once otherwise. ActiveMenu moves the state to HOME, so returning
 * to this scene later skips the loading bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour
{
    public GameObject loadingBar;
    public Image fullBar;
    public GameObject topMenu;
    public GameObject mapMenu;

    // Use this for initialization
    void Start()
    {
        AudioManager.Instance.PlayMainMusic(0);
        // The StartShop key reads 0 until it is set, so the starter items are granted only on the
        // first launch.
        if (PlayerPrefs.GetInt("StartShop") == 0)
        {
            LoadShopStart();
            PlayerPrefs.SetInt("StartShop", 1);

        }
        OpenMenu();

        Application.targetFrameRate = 60;
    }

    //Create load for new game
    void LoadShopStart()
    {
        GameData.BuyItem("gun", 0, 1);
        GameData.EquipItem("gun", 0, 1);
        GameData.BuyItem("hero", 0, 1);
        GameData.EquipItem("hero", 0, 1);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            PlayerPrefs.DeleteAll();
        }
    }

    void OpenMenu()
    {
        if (UIState.Instance.currenState == UIState.UI_STATE.WELCOME)
        {
            loadingBar.SetActive(true);
            StartCoroutine(LoadMenu(5.0f));

        }
        else
        {
            ActiveMenu();
        }

    }

    IEnumerator LoadMenu(float _timer)
    {
        // Fifty steps of 0.02 fill the bar to 1, and with 5 seconds each step waits 0.1 s.
        float _timeScale = _timer / 50;
        float progress = 0;
        for (int i = 0; i < 50; i++)
        {
            yield return new WaitForSeconds(_timeScale);
            progress = progress + 0.02f;
            fullBar.fillAmount = progress;
        }
        ActiveMenu();
    }

    void ActiveMenu()
    {
        UIState.Instance.currenState = UIState.UI_STATE.HOME;
        loadingBar.SetActive(false);
        topMenu.SetActive(true);
        mapMenu.SetActive(true);

    }
}
