/*
 * Loops background music by replaying it every 92 seconds, and on Stop fades it out, stops it and
 * ends the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartScreen_MusicScript : MonoBehaviour {

	// Use this for initialization
	void Start () {


        StartCoroutine("Music");

	}
	

    //Hintergrundmusik starten
    IEnumerator Music()
    {

        GetComponent<R1_AudioScript>().Play();
        yield return new WaitForSeconds(92);
        StartCoroutine("Music");
    }

    IEnumerator StopThat()
    {
        yield return GetComponent<R1_AudioScript>().StartCoroutine("FadeOff");
        GetComponent<R1_AudioScript>().Stop();
        // Ends the Music loop so the clip is not replayed.
        StopAllCoroutines();
    }


    public void Stop()
    {
        StartCoroutine("StopThat");
    }

}
