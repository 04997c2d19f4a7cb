/*
 * Keeps the body weightless for 0.2 seconds after it wakes, then turns gravity on so it falls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class R1_PeaPackage : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
	GetComponent<Rigidbody> ().useGravity = false;
	StartCoroutine ("DelayGravity");
	}

	IEnumerator DelayGravity()
	{

		yield return new WaitForSeconds (0.2f);
		GetComponent<Rigidbody> ().useGravity = true;
	}
}
