/*
 * Ends the room when clicked while the player flies holding the R1_Rotorschrauber: it stops the
 * player's and its own coroutines, stops the timer, moves the player through three points, then
 * fades the master mixer and starts loading the next scene.
 */
using System;
using UnityEngine.Audio;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class R1_PortalScript : MonoBehaviour
{
	public AudioMixer mixer;

	// Use this for initialization
	void Start ()
	{
		mixer.SetFloat ("MasterParam", 0.0f);
	}

	public void OnClick(BaseEventData data)
	{
		if (CheckConditions (true) == true) {
			try {
                GameObject.Find("Player").GetComponent<WalkerMovement> ().StopAllCoroutines ();
				StopAllCoroutines ();
				StartCoroutine ("FlyToSpace");
				GameObject.Find ("Raum").GetComponent<R1_GlobalController> ().StopTimer ();
                   
			} catch (Exception e) {
				Debug.Log ("Ohje     " + e);
			}
		}
	}

	IEnumerator FlyToSpace()
	{
        Vector3 org = new Vector3 (5.24f, 3f, 25);
		GameObject.Find ("Player").GetComponent<WalkerMovement> ().StartCoroutine ("Shrink");
		yield return GameObject.Find("Player").GetComponent<WalkerMovement >().MoveTo(org);
		// Waypoints run (5.24, 3, 25), then 3 further on z to (5.24, 3, 28), then 5 up to (5.24,
		// 8, 28).
		org = org + new Vector3 (0, 0, 3);
		yield return GameObject.Find("Player").GetComponent<WalkerMovement >().MoveTo(org);
		org = org + new Vector3 (0, 5, 0);
		yield return GameObject.Find("Player").GetComponent<WalkerMovement >().MoveTo(org);
		StartCoroutine ("FadeOff");
		GameObject.Find ("Ruler").GetComponent<SceneController> ().StartCoroutine ("LoadM1");
	
	}

	private IEnumerator FadeOff()
	{
		//Audio-Stufe soll jett bei ca -80 angekommen sein
		float volume;
		mixer.GetFloat ("MasterParam", out volume);

		// Starting from 0 dB and dropping 0.5 per frame, 161 frames pass before the level falls
		// below -80.
		while (volume >= -80.0f) 
		{
			volume -= 0.5f;
			mixer.SetFloat ("MasterParam", volume);
			yield return null;
		}
	}

	public bool CheckConditions(bool test)
	{
		// True only when both hold; either one alone keeps the portal closed.
		if (GameObject.Find ("GhostHook").GetComponent<R1_GhostHookScript> ().GetAttachedItemTag ().Equals ("R1_Rotorschrauber") && GameObject.Find ("Donny").GetComponent<WalkerAnimatorScript> ().GetIsFlying ()) {
			return true;
		} 		
		return false;
	}
}
