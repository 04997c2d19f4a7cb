using UnityEngine;

//Klasse des ToolboxButtons
public class R1_ToolboxButtonScript : R1_ToolboxQuadScript {

	//Flag für Erstellung
	private bool isReadyToCraft;

	//Sprites an Off und On
	public Sprite spriteOn;
	public Sprite spriteOff;

	//Button ist zu Beginn nicht baubereit
	void Start () {
		isReadyToCraft = false;
	}

	//Wenn readyToCraft true ist, Signal an Toolbox geben eine Kombination durchzuführen
	public override void OnInteractionClick(UnityEngine.EventSystems.BaseEventData data){
		// Without a valid combination the click does nothing.
		if(isReadyToCraft){
			GameObject.Find("Toolbox").GetComponent<R1_Toolbox>().Craft();
			// The sprite is set to "on" here, but the craft later sets it back to "off".
			GetComponent<SpriteRenderer>().sprite = spriteOn;
		}
	}

	//Setter um die Schaltung zwischen Aus und An zu gewährleisten
	public void SetReadyToCraft (bool arg){
		isReadyToCraft = arg;
		if(arg == true){
			GetComponent<SpriteRenderer>().sprite = spriteOn;
		}else{
			GetComponent<SpriteRenderer>().sprite = spriteOff;
		}		
	}

	//Methode um den Button ganz auszublenden
	public override void Enable(bool arg){
		// Hides and disables clicks in one step. The ready flag is left as it was.
		GetComponent<SpriteRenderer>().enabled = arg;
		GetComponent<BoxCollider>().enabled =  arg;
	}
}
