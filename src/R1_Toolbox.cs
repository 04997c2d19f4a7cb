using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Crafting logic. Slot 0 is the button position, and slots 1 and 2 hold the two ingredients.
/// </summary>
public class R1_Toolbox : MonoBehaviour {

	//Anzahl an Slots
	public const int numItemSlots = 3;

	//Referenzvariablen für den Primärslot sowie für die Sekundärslots
	public Item[] items = new Item[numItemSlots];

	//Referenzarray für die Craftingprodukte
	public GameObject[] crafts = new GameObject[10];
	//Liste für alle möglichen Zusammenlegvorgänge
	private Combination[] combinationList = new Combination[10];

	//index für das Bauprodukt.
	private int craftIndicator;

	// Use this for initialization
	void Start () {
		//Befüllen der Liste der zusammenlegbaren Items
		combinationList[0] = new Combination("R1_Handschuhe","R1_Magnetplatte","R1_Magnethandschuhe", crafts);
		// Each index here selects both the recipe and the crafts entry that gets built.
		combinationList[1] = new Combination("R1_Akkuschrauber", "R1_Rotor", "R1_Rotorschrauber", crafts);
	
	}
	
	//Baubefehl an die Toolbox. CraftDelay sorgt für die Dramatik der Komibinationsanimation
	public void Craft(){
		//Sind alle Vorraussetzungen für das Bauen gegeben?
		if(CheckSlots()){
			// CheckSlots also sets craftIndicator, so it must run before the delay uses it. A click
			// during the delay starts it again, so one craft is made.
			StopCoroutine("CraftDelay");
			StartCoroutine("CraftDelay");
		}
	}

	//Verzögerung und Wrapperfunktion für alle Bauvorgänge der Toolbox.
	IEnumerator CraftDelay(){
		GetComponent<R1_AudioScript>().Play();
		// The craft sound plays for two seconds before the ingredients are consumed.
		yield return new WaitForSeconds(2);
		GetComponent<R1_AudioScript>().Stop();

		//Verbrannte Objekte löschen
		Destroy(items[1]);
		Destroy(items[2]);
		//Anzeigesprite entfernen
		GameObject.Find("InteractionWidget_ToolboxQuadSprite_1").GetComponent<R1_ToolboxSpriteScript>().UnloadOverlay();
		GameObject.Find("InteractionWidget_ToolboxQuadSprite_2").GetComponent<R1_ToolboxSpriteScript>().UnloadOverlay();

		//Item erstellen
		Item i = ScriptableObject.CreateInstance<Item>();
		//sprite-Feld mit dem referenzierten Baubild belegen
		i.itemGameObject = Instantiate(crafts[craftIndicator]);
		i.sprite = i.itemGameObject.GetComponent<SpriteRenderer>().sprite;

		//unterscheidungen für die Bauprodukte
		if(craftIndicator == 0){
			// Index 0 is the magnet gloves. It clears their open conditions and enables the super
			// jump on the trampoline.
			GameObject.Find("Raum").GetComponent<R1_GlobalController>().conditionList.Remove("Magnethandschuhe?");
			GameObject.Find("Raum").GetComponent<R1_GlobalController>().conditionList.Remove("Magnethandschuhe basteln?");
			GameObject.Find("Trampolin").GetComponent<R1_3D_FurnitureMovementScript>().SetSuperGlovesCrafted(true);
		}

		if(craftIndicator == 1){
			//Folgender Text wird nur kurz durch den Text des FortschrittsEvents überschrieben. Muss nicht prozessiert werden
			IEnumerator textIE = GameObject.Find("Raum").GetComponent<R1_GlobalController>().ShowMessage("Klicken Sie mit dem Fluggerät auf Donny");
			GameObject.Find("Raum").GetComponent<R1_GlobalController>().StartCoroutine(textIE);
		}

		//Item an das Spielerobjekt und die Toolbox übergeben
		GameObject.Find("Player").GetComponent<WalkerMovement>().isEquipped = true;
		GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().AddItem(i);

		//Baubutton gebrauchsbereit einstellen
		GameObject.FindGameObjectWithTag("Widget_ToolboxButton").GetComponent<R1_ToolboxButtonScript>().SetReadyToCraft(false);
	}

	//Prüfmethode zur Vorraussetzungserfüllungskontrolle. Prüft auch generell den ToolboxButton und schaltet ihn entsprechend auf ready oder not ready
	//Berichtet für den CraftDelay anhand der gegemenen Items ob ein Bau möglich ist
	private bool CheckSlots(){
		// Both ingredient slots are needed. Slot 0 is never checked.
		if(items[1] != null && items[2] != null){
			//Wenn die combinationList zufriedenstellt wird 
			if(CheckCombinationList(items[1],items[2])){
				GameObject.FindGameObjectWithTag("Widget_ToolboxButton").GetComponent<R1_ToolboxButtonScript>().SetReadyToCraft(true);
				return true;
			}
		}else{
			GameObject.FindGameObjectWithTag("Widget_ToolboxButton").GetComponent<R1_ToolboxButtonScript>().SetReadyToCraft(false);
			return false;
		}
		// Both slots are filled but there is no recipe. The button is not reset here and keeps its
		// previous sprite.
		return false;
	}

	//Befüllt ein in der Toolbox liegendes Item in den passenden Slot.
	public void AddItem(Item itemToAdd, int slotNr){
		// An occupied slot ignores the new item and keeps its content. The passed item is then not
		// stored anywhere here.
		if(items[slotNr] == null){
			items[slotNr] = itemToAdd;
			//Sprite laden
			GameObject.Find("InteractionWidget_ToolboxQuadSprite_"+slotNr).GetComponent<R1_ToolboxSpriteScript>().LoadOverlay(items[slotNr]);
			CheckSlots();
		}
	}

	//Gibt auf anfrage hin ein in der Toolbox liegendes Item wieder an den aufrufenden Slot zurück
	public Item PopItem(int slotNr){
		if(items[slotNr] != null){
			//Sprite entfernen
			GameObject.Find("InteractionWidget_ToolboxQuadSprite_"+slotNr).GetComponent<R1_ToolboxSpriteScript>().UnloadOverlay();
			Item tempItem = items[slotNr];
			RemoveItem(slotNr);
			CheckSlots();
			return tempItem;
		}else{Debug.Log("Slot "+ slotNr +" ist leer");}
		return null;
	}

	//Löscht das beim PopItem gegebene Item. Dieses wird aber vorher noch an den Spieler zurückgegeben. Deshalb hat die Methode Private-Sichtbarkeit.
	private void RemoveItem(int slotNr){
		items[slotNr] = null;
	}

	//Liefert true, wenn im Slot ein Item liegt
	public bool CheckIfSlotFilled(int slotNr){
		if(items[slotNr] != null){
			return true;
		}
		return false;
	}

	//Schreibt gegebenenfalls den Index des gewünschten Crafts in craftIndicator
	public bool CheckCombinationList(Item a, Item b){
		// The first matching recipe wins, and the order of the two items does not matter.
		for(int i = 0; i < combinationList.Length;i++){
			if(combinationList[i] != null && combinationList[i].CheckCombination(a.itemGameObject.tag,b.itemGameObject.tag) == true){
				craftIndicator = i;
				return true;
			}
		}
		return false;
	}

	//Dummyklasse für die verschiedenen zulässigen Kombinationen
	public class Combination{
		private string counterpart_A;
		private string counterpart_B;
		private string creationName;
		private GameObject creation;
		public Combination(string a, string b, string creation, GameObject[] crafts){
			counterpart_A = a;
			counterpart_B = b;
			creationName = creation;
			CheckCraftsForCreation(crafts);
		}

		//Hier wird wegen des einfachen Zugriffs abgefragt zu welchem Bauprodukt die Kombination führen soll
		public bool CheckCombination(string tag_A, string tag_B){
			if(counterpart_A.Equals(tag_A) && counterpart_B.Equals(tag_B)){
				return true;
			}else if(counterpart_A.Equals(tag_B) && counterpart_B.Equals(tag_A)){
				return true;
			}
			return false;
		}

		//Bestimmt das das entsprechende Bauprodukt
		private void CheckCraftsForCreation(GameObject[] crafts){
			for(int i = 0; i < crafts.Length; i++)
				{
					if(crafts[i] != null){
						// When several crafts share the tag, the last one wins.
						if(crafts[i].gameObject.tag.Equals(creationName)){
							this.creation = crafts[i];
						}
					}
				}
		}
	}

}
