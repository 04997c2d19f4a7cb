using System.Collections.Generic;
using UnityEngine;

//Klasse des Toolbox 3D - Objekt
public class R1_ToolboxScript : R1_3D_FurnitureScript {

	//Prefabs des Quad mit Render und Klick und Drop Befehl, sowie des Quad für den Baubutton
	public GameObject quadPrefab;
	/// <summary>
	/// Three slots on the sides of the 3D toolbox and the craft button all start from the mesh
	/// centre.
	/// </summary>
	public GameObject buttonPrefab;
	//Referenz auf den Baubutton
	public GameObject button;
	//Dummy - Mesh des Ausgangs-3D-Objekts
	public MeshRenderer reference;

	//Mittelpunkt der Toolbox
	private Vector3 toolboxCenter;
	//Abblick zur Erstellung der Quads
	private float quadExtension;
	//Basearray der an den drei Seiten liegenden Slots
	private GameObject[] quadArray = new GameObject[3];
	//Transformationsanweisung für die jeweiligen Slots
	private Vector3[] quadPosition = new Vector3[3];

	//Bestimmt den Mittepunkt der Toolbox und damit die Startpositionen für die sekundären Slots. 
	private void Start(){
		toolboxCenter = reference.bounds.center;
		// Half the width of the quad sprite is used as the unit for spacing the side slots.
		quadExtension = quadPrefab.GetComponent<SpriteRenderer>().bounds.extents.x;
		CalcQuadPositions();
		InstantiateSlots();
	}

	//Berechnet die Transformationspositionen der Slots
	private void CalcQuadPositions(){
		//Primärslot
		quadPosition[0] = toolboxCenter + new Vector3(0,2,-1.5f); 
		//Sekundärslots
		quadPosition[1] = toolboxCenter + new Vector3(3*quadExtension, 2, -1.5f); 
		quadPosition[2] = toolboxCenter + new Vector3(-3*quadExtension, 2, -1.5f);
	}

	//Instanziiert die jeweiligen Quads
	private void InstantiateSlots(){
		// The button takes slot 0's position, so quad 0 sits under it and is never shown.
		button = Instantiate(buttonPrefab, quadPosition[0], Quaternion.Euler (0, 0, 0));
		//Schleife für die sekundären Slots
		for(int i = 0; i < quadArray.Length;i++){
			//Gameobjekte Instanziieren
			quadArray[i] = Instantiate(quadPrefab, quadPosition[i], Quaternion.Euler (0, 0, 0));

			//Jedes Quad erhält und Nummer mitgegeben um mit den weiteren Bauvorgängen im GhostHook zurechtzukommen
			string name = quadArray[i].name;
			// Instantiate appends "(Clone)". Cutting at "(" and adding "_i" gives names like
			// "X_1", which Toolbox finds by name.
			int index = name.IndexOf("(");
			//Entfernen der Klammern aus dem namen des Objekts
			quadArray[i].name = quadArray[i].name.Remove(index);
			//Nummerierung
			quadArray[i].name += "_" + i;
			//Angeben der Nummer an das jeweilige Slot
			quadArray[i].GetComponent<R1_ToolboxSpriteScript>().quadNr = i;

			// All slots start hidden and not clickable.
			quadArray[i].GetComponent<R1_ToolboxSpriteScript>().Enable(false);
		}
	}

	//Aktiviert bzw. deaktiviert die Prefabs. Vorsicht, präfixe für Slots muss section sein!
	private void DisplaySlots(bool arg){
		button.GetComponent<R1_ToolboxButtonScript>().Enable(arg);
		// Starts at 1, so the primary quad stays hidden.
		for(int i = 1; i < quadArray.Length; i++){
			quadArray[i].GetComponent<R1_ToolboxSpriteScript>().Enable(arg);
		}
		// Opening or closing always resets the button to not ready, even if two matching items lie
		// in the slots.
		button.GetComponent<R1_ToolboxButtonScript>().SetReadyToCraft(false);
	}

	//Wenn der Feldinteraktor im InteractionController auf true gestellt wird, wird nach diesem Überschreiben der Methode die Slots eingeblendet.
	public override void ChangeAnimation (bool isInteracting){
		if(isInteracting){
			DisplaySlots(true);
		}
		else{
			DisplaySlots(false);
		}
	}

}
