/*
 * Shows saved end-of-run stats and adds kwota coins per killed enemy to the saved coin total.
 */
using UnityEngine;
using UnityEngine.UI;

public class statsEnd : MonoBehaviour
{
	public Text[] txt;
	[Header("--------Kwota Pieniedzy Za Jednego Robota------------")]
	public int kwota;

	void Start()
	{
		var killedEnemies = PlayerPrefs.GetInt("killedEnemies");
		txt[0].text = "ENEMIES KILLED: " + killedEnemies.ToString();
		txt[2].text = "EXP GAINED: " + PlayerPrefs.GetInt("expGained");
		txt[3].text = "COINS EARNED: " + PlayerPrefs.GetInt("coinsEarned");
		// E.g. 5 kills with kwota 10 add 50 coins; this repeats each time Start runs.
		PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + (killedEnemies * kwota));
	}
}
