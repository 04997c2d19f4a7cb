/*
 * Logs a counter from a coroutine once a second, ending early at 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour {

    int x;

	// Use this for initialization
	void Start () {
        x = 0;
        StartCoroutine("Do", x);

    }
	
    void Update ()
    {
		
	}

    IEnumerator Do(int x)
    {
        // With x starting at 0, the values 0 to 4 are logged; once x reaches 5 after the wait, the
        // coroutine exits long before the 100 bound.
        while (x <= 100)
        {
            Debug.Log(x);
            x++;
            yield return new WaitForSeconds(1);
            if (x == 5)
            {
                
                Debug.Log("yo");
                yield break;
                
            }
            
            
        }
    }

}
