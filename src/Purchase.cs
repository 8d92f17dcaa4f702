/*
 * Switches the purchase panel between its bank and exchange tabs, leaving one of the two active.
 */
using UnityEngine;

public class Purchase : MonoBehaviour
{
    public GameObject bankPanel;
    public GameObject exchangePanel;

    public void ChooseBankPanel()
    {
        bankPanel.SetActive(true);
        exchangePanel.SetActive(false);
    }

    public void ChooseExchangePanel()
    {
        bankPanel.SetActive(false);
        exchangePanel.SetActive(true);
    }
}
