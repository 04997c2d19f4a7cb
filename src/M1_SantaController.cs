/*
 * Runs a Santa enemy that walks to its first position, then starts Operate without waiting for it.
 */
using UnityEngine;
using System.Collections;


public class M1_SantaController : M1_FiendController {

	public M1_SantaController(){
	}

	// Use this for initialization
	public void Start () {
        base.Start();
	}

    public override IEnumerator Protocol()
    {
		yield return StartCoroutine("MoveTo", positions[0]);
		StartCoroutine ("Operate");
    }
}
