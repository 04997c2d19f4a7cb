/*
 * Turns a screw a little on each call while it is enabled, then makes it pickable, picks it up and
 * has its container run ScrewCheck.
 */
using UnityEngine;

//Klasse des Schraubenobjekts

public class R1_ScrewScript : R1_PickUp {

	private float turn;
	public float speed;
	public bool screwEnabled;

	private void Start(){
		turn = 0;
	}

	//algorithmus für die Drehbewegung der animierten Schrauben
	public void TurnAround(){
		if(screwEnabled){
			// Vector3.forward.z is 1, so turn grows by speed per call; at speed 10, 181 calls
			// rotate it past 1800 degrees (five turns) and the next call picks it up.
			if(turn <= 1800){
				transform.Rotate(Vector3.forward * speed);
				turn+= Vector3.forward.z*speed;
			}else{
			isPickable= true;
			PickItUp();
			containingContainer.GetComponent<R1_3D_FurnitureScript>().ScrewCheck();
			}
		}else if(!screwEnabled && containingContainer.name.Equals("Ventilator")){
			GameObject.Find("Raum").GetComponent<R1_GlobalController>().StartCoroutine("ShowMessage", "Ich muss den Ventilator wohl erst ausschalten");
		}
	}

}
