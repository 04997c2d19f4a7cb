/*
 * Tells the screwdriver raycaster script whether the pointer is over this canvas image, setting
 * the flag on enter and clearing it on exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class R1_CanvasBarImageScript : MonoBehaviour
{

	public void OnPointerEnter(BaseEventData data)
	{
		GameObject.Find ("Akkuschrauber_Raycaster").GetComponent<R1_ScrewdriverScript> ().SetPointerOnCanvas (true);
	}

	public void OnPointerExit(BaseEventData data)
	{
		GameObject.Find ("Akkuschrauber_Raycaster").GetComponent<R1_ScrewdriverScript> ().SetPointerOnCanvas (false);
	}
}
