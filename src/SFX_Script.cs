using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses and resumes every listed sound source together.
/// </summary>
public class SFX_Script : MonoBehaviour {

	//Liste aller Objekte mit Soundeffekten, deren Wiedergabe pausiert bzw. fortgesetzt werden muss.
	public List<GameObject> sfx;

	//Siehe Methodenname Plz.
	public void Pause(){
		foreach(GameObject a in sfx){
			// Destroyed or empty entries are skipped. Each remaining entry must have an
			// AudioSource.
			if(a != null){
				a.GetComponent<AudioSource>().Pause();
			}
		}
	}

	//Siehe Methodenname Plz.
	public void UnPause(){
		foreach(GameObject a in sfx){
			if(a != null){
				a.GetComponent<AudioSource>().UnPause();
			}
		}
	}
}
