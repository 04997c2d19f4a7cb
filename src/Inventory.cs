using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory on the canvas. Each slot holds one item and shows its sprite in the slot's
/// image; an empty slot's image is hidden.
/// </summary>
public class Inventory : MonoBehaviour {

	//Anzahl an Slots
	public const int numItemSlots = 8;

	//Bilder der Slots und die darin liegenden Items
	public Image[] itemImages = new Image[numItemSlots];
	public Item[] items = new Item[numItemSlots];

	void Start () {
		for(int i = 0; i < items.Length; i++){
			ShowSlot(i);
		}
	}

	//Legt das Item in den ersten freien Slot. Ist keiner frei, wird es nicht aufgenommen.
	public void AddItem(Item itemToAdd, bool stack){
		for(int i = 0; i < items.Length; i++){
			if(items[i] == null){
				AddItem(itemToAdd, stack, i);
				return;
			}
		}
	}

	//Legt das Item in den gewünschten Slot, sofern dieser leer ist.
	public void AddItem(Item itemToAdd, bool stack, int slotNr){
		if(items[slotNr] == null){
			items[slotNr] = itemToAdd;
			ShowSlot(slotNr);
		}
	}

	//Liefert true, wenn im Slot ein Item liegt
	public bool CheckSlot(int slotNr){
		return items[slotNr] != null;
	}

	//Nimmt das Item aus dem Slot und gibt es zurück; ein leerer Slot gibt null.
	public Item PopItem(int slotNr){
		Item tempItem = items[slotNr];
		items[slotNr] = null;
		ShowSlot(slotNr);
		return tempItem;
	}

	//Bild des Slots an seinen Inhalt anpassen
	private void ShowSlot(int slotNr){
		if(items[slotNr] != null){
			itemImages[slotNr].sprite = items[slotNr].sprite;
			itemImages[slotNr].enabled = true;
		}else{
			itemImages[slotNr].sprite = null;
			itemImages[slotNr].enabled = false;
		}
	}
}
