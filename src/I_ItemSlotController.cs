/*
 * Moves an item between an inventory slot and the GhostHook when the slot is clicked. If the
 * player is equipped and Inventory.CheckSlot(slotNr) is false, the hooked item goes into this
 * slot. If the player is not equipped and CheckSlot is true, the slot's item goes onto the hook.
 * Any other combination changes nothing. The screwdriver raycaster is told about the click every
 * time.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class I_ItemSlotController : MonoBehaviour
{
    public int slotNr;
	
	public virtual void ClickOnItemSlot(BaseEventData data) {

        GameObject.Find("Akkuschrauber_Raycaster").GetComponent<R1_ScrewdriverScript>().SetPointerOnCanvas(true);

		if (GameObject.Find ("Player").GetComponent<WalkerMovement> ().isEquipped && !GameObject.Find ("Canvas").GetComponent<Inventory> ().CheckSlot (slotNr)) {
			DetachItemFromGhostHook ();
		}
		else if (!GameObject.Find ("Player").GetComponent<WalkerMovement> ().isEquipped && GameObject.Find ("Canvas").GetComponent<Inventory> ().CheckSlot (slotNr)) {
			AttachItemToGhostHook ();
		}
    }

	public void DetachItemFromGhostHook()
	{
		// isEquipped is cleared before the item moves, so it matches the new state.
		GameObject.Find ("Player").GetComponent<WalkerMovement> ().isEquipped = false;
        GameObject.Find ("Canvas").GetComponent<Inventory> ().AddItem(GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().PopItem(), false, slotNr);
	}

    public void AttachItemToGhostHook() {

		GameObject.Find ("Player").GetComponent<WalkerMovement> ().isEquipped = true;
        GameObject.Find ("GhostHook").GetComponent<R1_GhostHookScript>().AddItem(GameObject.Find("Canvas").GetComponent<Inventory>().PopItem(slotNr));

    }

    public void CheckDat()
    {
        // Calls PopItem for this slot and logs the item's GameObject name.
        Item item = GameObject.Find("Canvas").GetComponent<Inventory>().PopItem(slotNr);
        Debug.Log(item.itemGameObject.name + " der beweis");
        item = null;
    }
}
