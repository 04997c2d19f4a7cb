using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Registers its object in the Ruler's list, so the object is destroyed on the next scene load or
/// minigame retry.
/// </summary>
public class SceneControlling_DestryerScript : MonoBehaviour {

 
    //Fügt die GameObjecte amm AWakw zur der List aud dem SceneController, für das zerstören bei Tryout
	void Awake(){


        // If Ruler or its SceneController is missing, the error is ignored and the object stays
        // unregistered.
        try
        {
            GameObject.Find("Ruler").GetComponent<SceneController>().list.Add(this.gameObject);
        }
        catch
        {
        }


	}


}
