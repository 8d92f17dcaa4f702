/*
 * Registers itself in Scripts on Awake and shows the pause panel when a game starts.
 */
using UnityEngine;

public class InterfaceScripts : MonoBehaviour
{
    public GameObject pausePanel;

    void Awake()
    {
        Scripts.interfaceScript = this;
    }

    public void StartGame()
    {
        pausePanel.SetActive(true);
    }
}
