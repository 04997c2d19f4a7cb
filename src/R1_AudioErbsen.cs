/*
 * Plays a collision sound scaled by impact speed, with a 0.1 second lockout between plays.
 */
using UnityEngine;
using System.Collections;

public class R1_AudioErbsen : R1_AudioScript
{
	public float[] pitch;
    private bool canPlay;


	/** Start */
	void Start()
	{
	    base.Start();
	    canPlay = true;
	}

	/** OnCollisionEnter */
	void OnCollisionEnter(Collision coll)
	{
        if (canPlay)
        {
			canPlay = false;
			// Volume is impact speed over ten, so a hit at 5 units per second plays at 0.5.
			audioSource.PlayOneShot (clip [0], coll.relativeVelocity.magnitude / 10);
			StartCoroutine("Delay");
		}
	}

	public IEnumerator Delay()
	{

		yield return new WaitForSeconds(0.1f);

		canPlay = true;

	}
}
