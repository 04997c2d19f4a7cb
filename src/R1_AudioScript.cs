/*
 * Wraps one AudioSource and a clip list with calls to play, loop, play one-shot, stop, set pitch,
 * spin pitch down and fade volume. On start it adds its GameObject to the SFX object's list, if
 * that object exists.
 */
using System;
using UnityEngine;
using System.Collections;

public class R1_AudioScript : MonoBehaviour
{
	public AudioClip[] clip;
	public AudioSource audioSource;
	public AudioSource[] additionalAudioSources;
	public Animator ventilatorAnimator;

	/** Start */
	public void Start()
	{
		// If no SFX object or script is found, the exception is swallowed and this source stays
		// unregistered.
		try {
			GameObject.Find ("SFX").GetComponent<SFX_Script> ().sfx.Add (this.gameObject);
		} catch (Exception e) {
			
		}

	}

	/** Play void */
	public void Play(int number)
	{
		audioSource.loop = false;
		audioSource.clip = clip[number];
		audioSource.Play();
	}

	public void Play()
	{
		audioSource.loop = false;
		audioSource.clip = clip[0];
		audioSource.Play();
	}

	/** Play void */
	public void PlayLoop(int number)
	{
		audioSource.loop = true;
		audioSource.clip = clip[number];
		audioSource.Play();
	}

	public void PlayLoop()
	{
		audioSource.loop = true;
		audioSource.clip = clip[0];
		audioSource.Play();
	}

	/** PlayOneShot void */
	public void PlayOneShot()
	{
		audioSource.PlayOneShot(clip[0]);
	}

	/** SetPitch void */
	public void SetPitch(float pitch)
	{
		audioSource.pitch = pitch;

	}

	/** Stop void */
	public void Stop()
	{
		audioSource.Stop();	
	}

	/** IEnumerator TurnOff */
	public IEnumerator TurnOff()
	{
		// Pitch and the ventilator animation speed both drop by 0.002 per frame, so from pitch 1
		// the loop runs about 500 frames before the source stops.
		while(audioSource.pitch >= 0)
		{
			audioSource.pitch = audioSource.pitch - 0.002f;
			GameObject.Find("Ventilator_Main").GetComponent<Animation>()["Ventilator|Ventilator-Action"].speed -= 0.002f;
			yield return null;
		}
		audioSource.Stop ();
	}

	public void Fade()
	{
		StartCoroutine ("FadeOff");
	}

	private IEnumerator FadeOff()
	{
		float originalVolume = audioSource.volume;

		// Loop runs until volume reaches 0 (the source keeps it within 0..1); at 0.01 per frame a
		// volume of 1 takes about 100 frames.
		while (audioSource.volume > 0.0f) 
		{
			audioSource.volume -= 0.01f;
			yield return null;

		}

		audioSource.Stop();
		// Restoring the volume after stopping lets the next Play start at the original level.
		audioSource.volume = originalVolume;
	}

}
