using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mainCharacterCtrl : MonoBehaviour
{
	private CharacterController _characterController;
	public float _speedMovement;
	private GameObject mainCamera;
	public float rotateSpeed;

	// odbicie promienia po uderzeniu
	private RaycastHit hit;
	public GameObject skok;
	// czy jetpack aktywny czy nie
	private bool jetpackBool;
	public GameObject cameraDie;
	// canvas stats wyświetlany podczas rozgrywki
	public GameObject UIGry;
	private float yPos;
	// wartość do których ma doskoczyć obiekt
	private float wartoscPodskoku;
	// czy obiekt znajduje się w skoku
	private bool koniecSkoku;

	void OnEnable()
	{
		_characterController = this.GetComponent<CharacterController>();
		// These session counters reset every time the component is enabled.
		PlayerPrefs.SetInt("expGained", 0);
		PlayerPrefs.SetInt("coinsEarned", 0);
		PlayerPrefs.SetInt("killedEnemies", 0);
	}



	void FixedUpdate()
	{

		var movement = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"), 0);

		// jeśli pos nie znajduje się w centrum i jetpack nieaktywny to wykonaj instrukcję
		if (movement.sqrMagnitude > 0.001f && jetpackBool==false)
		{
			if (globalData.dane.animatorGlownejPostaci.GetBool("biegnie")==false)
			{
				globalData.dane.animatorGlownejPostaci.SetBool("biegnie", true);
			} 

			// Only with the jetpack off, the joystick vertical axis maps to camera forward, at a
			// fixed 0.25 per physics step.
			_characterController.Move(Camera.main.transform.TransformDirection(movement.x, 0, movement.y)*0.25f);
		} 
		else if(movement.sqrMagnitude>0.001f && jetpackBool==true)
		{
			if (globalData.dane.animatorGlownejPostaci.GetBool("biegnie") == false)
			{
				globalData.dane.animatorGlownejPostaci.SetBool("biegnie", true);
			} 
		} 
		//jeśli użytkownik nie wciska przycisków, postać się na miejscu nie rusza, w innym wypadku wykonaj instrukcję if
		else if (jetpackBool == false && globalData.dane.animatorGlownejPostaci != null)
		{
			if (globalData.dane.animatorGlownejPostaci.GetBool("biegnie") == true)
			{
					// zatrzymanie biegania jeśli ma aktywną animacje
				 globalData.dane.animatorGlownejPostaci.SetBool("biegnie", false);
			}
		}
	
		if(this.transform.position.y <= globalData.dane.ponizejPowierzchni)
		{
            // Subtracts the whole current health, leaving zero.
            globalData.dane.hpGracza(-globalData.dane.hpWartosc);

            return;


		}
	}

	

	IEnumerator lecDoGory()
	{
		koniecSkoku = true;
		// Each frame yPos grows by deltaTime/2 and the whole of yPos is added to the height, so
		// the rise speeds up. At 60 fps, reaching 0.3 takes about 36 frames and lifts roughly 5.5
		// units.
		while (yPos <= wartoscPodskoku)
		{
			yPos += Time.deltaTime / 2;
			transform.position = new Vector3(transform.position.x, transform.position.y + yPos, transform.position.z);
			yield return null;
		}
		koniecSkoku = false;
		yPos = 0;
	}


	public void podskok()
	{
        if (_characterController.isGrounded)
        {
            wartoscPodskoku = 0.3f;
            StartCoroutine("lecDoGory");
        }
	}

	//funkcja jetpackbool odpowiada za aktywność jetpacka. jeżeli jetpack czynny - postać w powietrze
	public void jetpack()
	{
		wartoscPodskoku = 0.5f;
		if (jetpackBool == false)
		{
			StartCoroutine("lecDoGory");
			skok.SetActive(false);
		} 
		else skok.SetActive(true);
		// Turning the jetpack on lifts the character and hides the jump control; turning it off
		// only restores the control.
		jetpackBool = !jetpackBool;
	}
}
