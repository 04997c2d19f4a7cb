/*
 * A click hands a new copy of the reference object to the inventory as an item, plays the
 * GhostHook's first clip and removes this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class R1_HandschuhHakenScript : MonoBehaviour {

	public GameObject gloveReference;

	/** OnClick */
	public void OnClick (BaseEventData data)
	{

		Item itemScript = ScriptableObject.CreateInstance<Item>();
		itemScript.itemGameObject = Instantiate (gloveReference);
		itemScript.sprite = itemScript.itemGameObject.GetComponent<SpriteRenderer>().sprite;
		GameObject.Find ("Canvas").GetComponent<Inventory>().AddItem(itemScript,false);
		// Destroy takes effect at frame end, so the sprite is hidden right away.
		GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("GhostHook").GetComponent<R1_AudioScript> ().Play (0);
		Destroy (this.gameObject);


	}

}
