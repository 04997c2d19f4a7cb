using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Klasse des Akkuschraubers
public class R1_ScrewdriverScript : R1_SpezializedPickUp {

	private RaycastHit hit;
	private Ray ray;
	private bool activated;

	//Paar lokale Flags, um das raking im User Interface regeln zu können
	private bool pointerOnCanvas;

	// Use this for initialization
	void Start () {
		activated = false;
		pointerOnCanvas = false;
	}

	//Startet oder stoppt die Raycast-Coroutine je nach Ausrüstungszustand
	public override void TakeAction () {
		if(isEquipped){
			// The coroutine is started by name so that StopCoroutine with the same string can end
			// it.
			StartCoroutine("Raycast");
		}else{
			StopCoroutine("Raycast");
		}
	}

	//Hilfsmethode, um den Ray auf die Position des Mauszeigers umzurechnen
	void CalcRay () {
		// The ray runs from the camera through a marker object for each tool. With any other tag
		// the ray stays unchanged.
		if(tag.Equals("R1_Gartenschere")){
			ray.origin = Camera.main.transform.position;
			ray.direction = GameObject.Find("Raycast_Gartenschere").transform.position - ray.origin;
		}else if(tag.Equals("R1_Akkuschrauber")){
			ray.origin = Camera.main.transform.position;
			ray.direction = GameObject.Find("Raycast_Akkuschrauber").transform.position - ray.origin;
		}
	}


	//Allgemeine Raycast-Routine für Gartenschere und Akkuschrauber
	IEnumerator Raycast() {
		while (true) {
			// The shears act once per click (GetMouseButtonDown), while the screwdriver acts every
			// frame the button is held.
			if(tag.Equals("R1_Gartenschere")){    
				if(Time.frameCount % 30 == 0){
					Debug.Log("in da loop" + pointerOnCanvas);
				}
				if (Input.GetMouseButtonDown(0)){
					Debug.Log(pointerOnCanvas);
					if(!pointerOnCanvas){
						GetComponent<R1_AudioScript>().Play();
					}
					// For the shears, activated is set on every click but nothing here resets it.
					activated = true;
					CalcRay();
					Debug.DrawLine (ray.origin, ray.origin + ray.direction * 50f, Color.red, 10f);
					// The leaf's Cut decides for itself whether its puzzle step is already
					// unlocked.
					if (Physics.Raycast (ray, out hit)) {
						//Auftrennen des Kabels beim Hebel Niveau 2
						if (hit.collider.tag == "R1_Kabel") {
							hit.collider.GetComponent<R1_ElectricScript>().Cut();
						//Auftrennen diverser Blätter an divensen Objekten. Innerhalb der Funktion wird jeweils selbst geregelt ob das jeweilige Puzzle-Element schon freigeschaltet ist oder nicht.
						}else if(hit.collider.tag == "R1_Blatt"){
							hit.collider.GetComponent<R1_BlattScript>().Cut();
						}
					}
				}
			}else if(tag.Equals("R1_Akkuschrauber")){
				if(Input.GetMouseButton(0)){
					// The loop sound starts only once per press, because activated blocks restarts
					// while the button is held.
					if (!pointerOnCanvas && !activated){
						GameObject.Find("Raum").GetComponent<R1_AudioScript>().PlayLoop(1);
						activated = true;
					}
					CalcRay();
					Debug.DrawLine (ray.origin, ray.origin + ray.direction * 50f, Color.red, 10f);
					// Pitch 1 while on a screw and 1.5 when hitting anything else gives audible
					// feedback. Missing everything keeps the last pitch.
					if (Physics.Raycast (ray, out hit)) {
						if(hit.collider.tag == "R1_Schraube"){
							GameObject.Find("Raum").GetComponent<R1_AudioScript>().SetPitch(1f);
							hit.collider.GetComponent<R1_ScrewScript>().TurnAround();
						}else{
							GameObject.Find("Raum").GetComponent<R1_AudioScript>().SetPitch(1.5f);
						}
					}
				}
				// Releasing the button stops the loop and allows the sound to start again on the
				// next press.
				if(activated && Input.GetMouseButtonUp(0)){
					activated = false;
					GameObject.Find("Raum").GetComponent<R1_AudioScript>().Stop();
				}
			}
			// Runs once per frame until TakeAction stops it.
			yield return null;
		}

	}

	//Setter für lokale Flags
	public void SetActivated(bool arg){
		this.activated=arg;
	}
	public void SetPointerOnCanvas(bool arg){
		this.pointerOnCanvas=arg;
	}
}
