using UnityEngine;

//Klasse der Rotorverlängerung des Akkuschraubers
public class R1_RotorScript : MonoBehaviour {

	//Referenz auf den Sprite, der bei Kombinationsvorgängen geladen werden soll
	public GameObject rotorSprite;

	//Fügt ein als Item verpacktes Prefab dem Inventar hinzu
	public void AddRotorToInventory(){
		//Neues Item erstellen
		Item i = ScriptableObject.CreateInstance<Item>();
		//sprite-Feld mit dem Rotorsprite belegen
		i.itemGameObject = Instantiate(rotorSprite);
		// The prefab must carry a SpriteRenderer, because the item's sprite is read from it.
		i.sprite = i.itemGameObject.GetComponent<SpriteRenderer>().sprite;
		//Item an das Inventar übergeben
		GameObject.Find("Canvas").GetComponent<Inventory>().AddItem(i,false);
	}
}
