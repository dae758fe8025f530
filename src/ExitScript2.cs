/*
 * Handles Escape on a menu of six panels in two steps: the first press hides the others and shows
 * only ExitPanel, and a later press calls MainMenu.Instance.Exit. While the shop is open, Escape
 * instead returns to PlayPanel.
 */
using UnityEngine;

public class ExitScript2 : MonoBehaviour
{
    public GameObject PlayPanel;
    public GameObject InfoPanel;
    public GameObject SettingsPanel;
    public GameObject ExitPanel;
    public GameObject StatisticPanel;
    public GameObject ShopPanel;

    /// <summary>
    /// Set by the first Escape and cleared only by ResetExitBool, so it decides whether the next
    /// press shows the exit panel or quits.
    /// </summary>
    bool exit_bool = false;

    void Start()
    {

    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(exit_bool == false && !ShopPanel.active)
            {
                PlayPanel.SetActive(false);
                ShopPanel.SetActive(false);
                InfoPanel.SetActive(false);
                SettingsPanel.SetActive(false);
                ExitPanel.SetActive(true);
                StatisticPanel.SetActive(false);

                exit_bool = true;
            }
            else if(ShopPanel.active)
            {
                PlayPanel.SetActive(true);
                ShopPanel.SetActive(false);
                InfoPanel.SetActive(false);
                SettingsPanel.SetActive(false);
                ExitPanel.SetActive(false);
                StatisticPanel.SetActive(false);
            }
            else
            {
                
                MainMenu.Instance.Exit();
            }
        }
    }

    public void ResetExitBool()
    {
        exit_bool = false;
    }
}
