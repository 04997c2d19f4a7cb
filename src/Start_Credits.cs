/*
 * Shows the credits panel on click by enabling its image and letting it catch raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Start_Credits : MonoBehaviour {

	public GameObject panel;

    public void OnClick()
    {
        Debug.Log("Kredit");

        panel.GetComponent<Image>().enabled = true;
        panel.GetComponent<Image>().raycastTarget = true;

    }




}
