/*
 * Shows the saved win total on start and loads scenes from menu buttons. The prison scene is gated
 * on a purchased SKU when the flag is set. Single player first saves the selected mission index
 * under "cLvl".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameStarter : MonoBehaviour
{
	private List<string> kupioneRzeczy = new List<string>();
	public string SKUdoKupienia;

    public Text winCountText;

    [Header("[-- CZY WLACZYC INAPP_AMAZON --]")]
    public bool wlaczInAppAmazon = true;

    void Start ()
    {
        if (PlayerPrefs.HasKey("won"))
        {
            winCountText.text = "TOTAL BATTELES WON: " + PlayerPrefs.GetInt("won").ToString();
        }
        else
        {
            // On first run, seeds "won" with 0 so later reads find the key.
            PlayerPrefs.SetInt("won", 0);
            winCountText.text = "TOTAL BATTELES WON: 0";
        }
	}

	public void sprawdzCzyKupiono()
	{
		if (wlaczInAppAmazon) {
			// With the flag on, nothing loads unless the purchased list holds this SKU.
			if (kupioneRzeczy.Contains (SKUdoKupienia)) {
				SceneManager.LoadScene ("Prison Scene");
			}
		} 
		else 
		{

			SceneManager.LoadScene ("Prison Scene");
		}

	}

	public void rozpocznijMultiplayer()
	{
		SceneManager.LoadScene ("Multiplayer");
	}

	public void singlePlayer()
	{
		// Saves only the first toggled child's index; if none is on, "cLvl" keeps its earlier
		// value.
		for (int i = 0 ; i < selectMission.getInstance.transform.childCount; i ++)
		{
			if (selectMission.getInstance.transform.GetChild (i).GetComponent<Toggle> ().isOn) {
				PlayerPrefs.SetInt ("cLvl", i);
				break;
			}
		}
		SceneManager.LoadScene ("Lvl1");
	}
}
