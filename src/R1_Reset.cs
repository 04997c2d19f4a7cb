/*
 * Puts the player back at the start. It stops coroutines on the trampoline and the walker first,
 * so none of them can act after the reset, then resets the player, moves it to (9, 0, 25) and sets
 * it idle.
 */
using UnityEngine;

public class R1_Reset : MonoBehaviour {

    public void Reset () 
    {
		//Stop all coroutines 
        GameObject.Find("Trampolin").GetComponent<R1_TrampolineScript>().StopAllCoroutines();
        GameObject.Find("Player").GetComponent<WalkerMovement>().StopAllCoroutines();
        GameObject.Find("Player").GetComponent<WalkerMovement>().ResetPlayer();

		//Reset Player to start
        GameObject.Find("Player").transform.position = new Vector3(9f, 0f, 25f);
        GameObject.Find("Player").GetComponent<WalkerMovement>().SetPlayerIdle();
    }
}
