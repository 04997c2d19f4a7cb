using UnityEngine;

//Klasse des ToolboxQuad. Diese wird im Script zur Toolbox instanziiert
public class R1_ToolboxQuadScript : MonoBehaviour {

	//Wird zusammengehalten mit der Belegungsabfrage des QuadOverlays. Klicks auf nicht belegte Quads schalten localQuadEnabled nicht mehr an
	private bool quadEnabled;
	private bool itemIsLoaded;

	//Referenz auf das nebenstehende Overlay-Objekt
	public GameObject quadOverlay;

	//nummeriert die QuadSlots fürs spätere Mapping beim Aus- und Einhaken im GhostHook
	public int quadNr;


	void Start () {
		EnableOverlay(false);
	}
	
	//Nachdem per Click der Deep Dive in einen Gegenstand gemanaged wurde, ermöglicht diese Methode das Ein-Ausklinken solcher Objekt im GhostHook
	public virtual void OnInteractionClick(UnityEngine.EventSystems.BaseEventData data){
		if(quadEnabled){
			// An item in hand goes into an empty slot, and empty hands take the item out of a filled
			// one.
			if(GameObject.Find("Player").GetComponent<WalkerMovement>().isEquipped && !GameObject.Find("Toolbox").GetComponent<R1_Toolbox>().CheckIfSlotFilled(quadNr)){
				DetachItemFromGhostHook();

			}else if(!GameObject.Find("Player").GetComponent<WalkerMovement>().isEquipped && GameObject.Find("Toolbox").GetComponent<R1_Toolbox>().CheckIfSlotFilled(quadNr)){
				AttachItemToGhostHook();
			}
		}
	}

	//Weil die mit Deep Dive erreichten Slotobjekte unterschiedlich behandelt werden, aber in normalmodus (durch Koordinatenunterschiede und andere detail) gleich sind, muss die Methode in der ChildInstanz redeklariert werden.
	//Verzichten auf abstrakte Klasse, da diese Funktion nicht in allen Toolboxobjekten benutzt wird.

	//entfernt ein im GhostHook liegendes Item. Spielerflag wird als nicht mehr equipped gesetzt und sendet das enfernte Item der Toolbox zu.
	public void DetachItemFromGhostHook(){
		GameObject.Find("Player").GetComponent<WalkerMovement>().isEquipped = false;
		// PopItem runs before AddItem, so the ghost hook is emptied even when the toolbox refuses
		// the item.
		GameObject.Find("Toolbox").GetComponent<R1_Toolbox>().AddItem(GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().PopItem(), quadNr);
	}

	//holt ein in der Toolbox liegendes Item in den GhostHook. Spielerflag wird als equipped gesetzt.
	public void AttachItemToGhostHook(){
		GameObject.Find("Player").GetComponent<WalkerMovement>().isEquipped = true;
		// PopItem returns null for an empty slot, and that null is then handed to the ghost hook.
		GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().AddItem(GameObject.Find("Toolbox").GetComponent<R1_Toolbox>().PopItem(quadNr));
	}

	//Methode um ein Bild in den Slot zu laden. Der Parameter gibt das Item.
	public void LoadOverlay(Item item){
		// The overlay mesh shows the sprite's whole texture, not its sprite rect.
		quadOverlay.GetComponent<MeshRenderer>().material.mainTexture = item.sprite.texture;
		itemIsLoaded = true;
		EnableOverlay(true);
	}

	//Ausblendung des Overlay anhand der itemIsLoaded - Variable
	private void EnableOverlay(bool arg){
		quadOverlay.GetComponent<MeshRenderer>().enabled = arg;
	}

	//Unload des Sprites
	public void UnloadOverlay(){
		quadOverlay.GetComponent<MeshRenderer>().material.mainTexture = null;
		itemIsLoaded = false;
		EnableOverlay(false);
	}

	//Da das Prefab - Array intern aufgerufen wird, und weil die Instanzen innerhalb der Toolbox als Variablen existieren, hatte ich etwas Probleme die Instanzen mit dem direkten Prefabzugriff anzusteuern. Deshalb hier diese Methode, mit der ich über den Aufruf diesumbenannten Objekte 1 und 2, mir in meinem Toolbox-Script nun die sequenzielle Ansteuerung auf die jeweiligen sekundären Slots der Toolbox ermögliche. Übergabe von arg ist Klickbarkeit
	public virtual void Enable (bool arg){
		// The overlay is only toggled when an item is loaded, so an empty slot never shows a stale
		// overlay.
		if(itemIsLoaded){
			quadEnabled = arg;
			GetComponent<MeshRenderer>().enabled = arg;
			GetComponent<BoxCollider>().enabled =  arg;
			quadOverlay.GetComponent<MeshRenderer>().enabled = arg;
		}else{
			quadEnabled = arg;
			GetComponent<MeshRenderer>().enabled = arg;
			GetComponent<BoxCollider>().enabled =  arg;
		}

	}

}
