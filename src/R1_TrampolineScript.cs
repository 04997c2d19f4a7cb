using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player on the trampoline and converts how long space is held into jump strength.
/// </summary>
public class R1_TrampolineScript : R1_3D_FurnitureScript {

	//Beschleunigungs_Count
	private float jumpIntensity;

	//Möbelinteraktion
	public override void SetFurnitureInteraction (bool arg){
		playerIsInteracting = arg;
		furnitureMovementScript.DisplayInteractionWidgets(arg);
		// Leaving stops both coroutines by name. They must have been started by string for this to
		// work.
		if(arg){
			PlacePlayerOnTrampoline();
		}else{
			GameObject.Find("Player").GetComponent<WalkerMovement>().SetIsOnFurniture(false);
			StopCoroutine("DragPlayer");
			StopCoroutine("TrackKey");
		}
	}

	public void SetPlayerIsInteracting (bool arg){
		playerIsInteracting = arg;
	}

	//Wird der Spieler per Click auf das Trampolin in einen Interaktionszustand gebracht, wird er sinngemäß an eine bestimmte Yhöhe des Trampolins positioniert und druch die Nummer der X-Position gesteuert
	private void PlacePlayerOnTrampoline(){
		GameObject.Find("Player").GetComponent<WalkerMovement>().SetIsOnFurniture(true);
		GameObject.Find("Player").GetComponent<WalkerMovement>().isOnTrampoline = true;
		StartCoroutine("DragPlayer");
		StartCoroutine("TrackKey");
		IEnumerator textIE = GameObject.Find("Raum").GetComponent<R1_GlobalController>().ShowMessage("Halten Sie die Leertaste gedrückt um möglichst hoch zu springen");
		GameObject.Find("Raum").GetComponent<R1_GlobalController>().StartCoroutine(textIE);
	}

	//Sorgt für die Folge des Spielers und einer leichten Skalierung im der Z-Y-Posetion. Aus Gründen der Ansicht ist die x-Position interpoliert pro Quadrant der Trampolinfläche (1->8, 9->22, 23->31) mit Korrekturwert.
	IEnumerator DragPlayer(){
		while(true){      
			// Runs every frame, pinning the player 0.1 above and 0.4 in front of the trampoline,
			// plus an x offset.
			GameObject.Find("Player").transform.position = new Vector3(transform.position.x + CalcXCorrection(),transform.position.y + 0.1f, transform.position.z - 0.4f);
			yield return null;
		}
	}

	//Berechnung des x-Korrekturwerts interpoliert pro Quadrant der Trampolinfläche (1->8, 9->22, 23->31)
	private float CalcXCorrection(){
		float correction = 0;
		// Rounds x to two decimals, for example 4.567 becomes 4.57.
		float roundedX = Mathf.Round(transform.position.x * 100) / 100;
		// Below 8 the offset falls from 0.3 toward 0. At x=4: 0.3*(1-0.5)=0.15, plus 0.1 gives
		// 0.25.
		if(roundedX < 8){
			correction = 0.3f * (1f - (roundedX/8f));
		}
		// Above 22 the offset goes negative. At x=26: -0.2*4/8=-0.1, plus 0.1 gives 0. Between 8
		// and 22 only the 0.1 remains.
		if(roundedX > 22){
			correction =  -0.2f * (roundedX - 22)/8;
		}

		return correction+0.1f;
	}

	//Methode, die auf Trampoline-Benutzerkommandos angepasst ist und die Key-Events in einer Coroutine prüft
	IEnumerator TrackKey(){
		while(true){
			// Key presses are ignored while the player is in the air.
			if(!GameObject.Find("Player").GetComponent<WalkerMovement>().GetIsJumping()){
				if(Input.GetKeyDown("space")){
					// The count is reset on every press, so strength never carries over between
					// jumps.
					jumpIntensity = 0;
					StartCoroutine("CalcJumpIntensity");
				}if(Input.GetKeyUp("space") && jumpIntensity > 0){
					StopCoroutine("CalcJumpIntensity");

					//Bewegungslock auf den Spieler und die Trampolin Verharrt lock auf
					StopCoroutine("DragPlayer");
					// After 22 frames the intensity reaches the cap of 11. A quick tap gives 0 or
					// 1.
					GameObject.Find("Player").GetComponent<WalkerMovement>().Jump(Mathf.Clamp((int)jumpIntensity, 0 , 11));
					jumpIntensity = 0;
					GetComponent<R1_AudioScript>().Play();
				}
			}
			yield return null;
		}
	}

	//Wertebestimmung der jumpIntensity
	IEnumerator CalcJumpIntensity(){
		while(true){
			// Grows per frame, not per second, so charge speed depends on the frame rate.
			jumpIntensity += 0.5f;
			yield return null;
		}
	}
}
