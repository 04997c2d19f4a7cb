using UnityEngine;

/// <summary>
/// Potted plant whose leaves can be cut off with the garden shears. Cutting hides both the leaf
/// meshes and the high box collider.
/// </summary>
public class R1_PottedPlantScript : R1_3D_FurnitureScript {

	//Blätter anhand des OnPlantClick-Events mit der Gartenschere abschneiden
	public GameObject[] blätter;

	//Collider, der mit den Blättern verschwindet
	public GameObject box_high_ref;

	//Schneidet die Blätter der Pflanze ab, wenn die Gartenschere ausgerüstet ist
	public void OnPlantClick(UnityEngine.EventSystems.BaseEventData data){
		//Prüfen ob die Gartenschere einsatzbereit ist
		if(GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().GetAttachedItemTag().Equals("R1_Gartenschere")){
			//für jedes Blatt MeshRenderer ausblenden
			foreach(GameObject a in blätter){
				// Only the renderers are switched off, so the leaf objects stay active in the
				// scene.
				a.GetComponent<MeshRenderer>().enabled = false;
			}
			//BoxCollider ausblenden
			box_high_ref.GetComponent<BoxCollider>().enabled = false;
		}
	}

	//Setter für die InteractionController Klasse
	public override void SetFurnitureInteraction (bool arg){
		playerIsInteracting = arg;
	}

}
