/*
 * Recolours a UI Text while the pointer is over this object and sets it back when the pointer
 * leaves, using Unity's pointer enter and exit events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonMouseHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    public Text text;
    public Color hoverColour;
    public Color StandardColour;

	public void OnPointerEnter(PointerEventData eventData){
        text.color = hoverColour;	
	}

    public void OnPointerExit(PointerEventData eventData)
    {
        text.color = StandardColour;
    }
}
