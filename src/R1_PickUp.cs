/*
 * Moves a clicked scene object into the player's possession: it marks itself picked, wraps itself
 * in an item with its own sprite, moves far below the scene, leaves its container and plays the
 * pickup sound. The event version also adds the item to the inventory; the parameterless one does
 * not. Equipped state is passed on to a child screwdriver script when one exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class R1_PickUp : MonoBehaviour
{	
    protected bool isEquipped;
    private bool isPickedUp;
    public bool isPickable;
    public GameObject containingContainer;
	
	/** Start */
	void Start ()
	{
		isPickedUp = false;	
	}

	/** PickItUp */
	public void PickItUp(BaseEventData data) 
	{
		// isPickedUp lets each object be picked up once; nothing in this script sets it back to
		// false after Start.
		if (!isPickedUp && isPickable)
		{
			isPickedUp = true;
			Item itemScript = ScriptableObject.CreateInstance<Item> ();
			itemScript.sprite = gameObject.GetComponent<SpriteRenderer> ().sprite;
			itemScript.itemGameObject = gameObject;
			Displace ();
			containingContainer.GetComponent<R1_3D_ContainerScript> ().Remove (name);
			GameObject.Find ("GhostHook").GetComponent<R1_AudioScript> ().Play (0);
			GameObject.Find ("Canvas").GetComponent<Inventory> ().AddItem (itemScript, false);
				
		}
	}

    public void PickItUp()
    {
        if (!isPickedUp && isPickable)
        {
            isPickedUp = true;
            Item itemScript = ScriptableObject.CreateInstance<Item>();
            itemScript.sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
            itemScript.itemGameObject = gameObject;
            Displace();
            containingContainer.GetComponent<R1_3D_ContainerScript>().Remove(name);
            GameObject.Find("GhostHook").GetComponent<R1_AudioScript>().Play(0);
        }
    }

	/** Displace */
	public void Displace()
    {
		transform.position = new Vector3 (0, -50, 0);
	}

	/** SetIsEquipped */
	public void SetIsEquipped(bool arg)
	{
		isEquipped = arg;
		// Objects without a child R1_ScrewdriverScript throw here, and the exception is ignored.
		try {
			GetComponentInChildren<R1_ScrewdriverScript> ().SetIsEquipped (arg);
		} catch (Exception e) {
		}
	}

	/** GetIsEquipped */
	public bool GetIsEquipped()
	{
		return isEquipped;
	}

}
