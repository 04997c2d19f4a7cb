/*
 * Holds the single item the player carries on the cursor. Attaching an item hides its world sprite
 * and collider, shows its sprite on the GhostHookShadow image, hides the system cursor and starts
 * a per-frame loop that moves the shadow to the mouse; removing it reverses these steps and parks
 * the object out of view. Other scripts read the attached tag to decide which interactions are
 * allowed.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class R1_GhostHookScript : MonoBehaviour
{
	public Item item;
	private Vector3 mousePosition;
	private bool fridgeIsMovable;
	/** Start */
	void Start ()
	{
		SetFridgeIsMovable (false);
	}

	/** StartCo */
	public void StartCo()
	{

		StartCoroutine ("Track");

	}

	/** StopCo */
	public void StopCo()
	{

		StopCoroutine ("Track");

	}

	/** IEnumerator Track */
	private IEnumerator Track()
	{
		while (true) 
		{
			// Depth 10.06 sets how far in front of the main camera the screen point lands in world
			// space.
			mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.06f);
			mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
			PlaceOnCanvas(mousePosition);
			yield return null;
		}
	}

	/** PlaceOnCanvas */
	private void PlaceOnCanvas(Vector3 mousePosition)
	{		
		GameObject.Find ("GhostHookShadow").transform.position = mousePosition;
	}

	/** PopItem */
	public Item PopItem()
	{
		// Expects an attached item, since RemoveItem reads its GameObject before clearing the
		// field.
		Item tempItem = item;
		RemoveItem ();

		return tempItem;
	}

	/** AddItem */
	public void AddItem(Item itemToAdd)
	{

		item = itemToAdd;
		item.itemGameObject.GetComponent<R1_PickUp> ().SetIsEquipped (true);
		item.itemGameObject.GetComponent<SpriteRenderer> ().enabled = false;
        item.itemGameObject.GetComponent<SpriteRenderer>().sortingLayerName = "R1_GhostHook";
		item.itemGameObject.GetComponent<BoxCollider> ().enabled = false;
		GameObject.Find ("GhostHookShadow").GetComponent<Image> ().sprite = item.sprite;
		GameObject.Find ("GhostHookShadow").GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		Cursor.visible = false;
		StartCo ();
	}

	/** RemoveItem */
	private void RemoveItem()
	{
        // Dropping the R1_Rotorschrauber also ends Donny's flying state and stops his sound.
        if (item.itemGameObject.tag.Equals("R1_Rotorschrauber")) {
            GameObject.Find ("Donny").GetComponent<WalkerAnimatorScript>().SetIsFlying(false);
            GameObject.Find("Donny").GetComponent<R1_AudioScript>().Stop();
		}
		item.itemGameObject.GetComponent<R1_PickUp>().Displace();
		item.itemGameObject.GetComponent<R1_PickUp> ().SetIsEquipped (false);
		item.itemGameObject.GetComponent<BoxCollider> ().enabled = true;
		item = null;

		GameObject.Find ("GhostHookShadow").GetComponent<Image> ().sprite = null;
		GameObject.Find ("GhostHookShadow").GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		Cursor.visible = true;
		StopCo ();
	}

	public string GetAttachedItemTag()
	{
		if (item != null) 
		{
			return item.itemGameObject.tag;
		} 
		// With nothing attached, a fixed text is returned that matches none of the item tags
		// compared in these scripts.
		return "Da ist nichts";
	}

	public void SetFridgeIsMovable(bool arg)
	{
		fridgeIsMovable = arg;
	}

	public bool GetFridgeIsMovable()
	{
		return fridgeIsMovable;
	}
}
