/*
 * Hides the credits image at start and on click, and turns off its raycast target so UI clicks
 * pass through it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Start_CreditsScreenScript : MonoBehaviour
{
    void Start()
    {
        GetComponent<Image>().enabled = false;
        GetComponent<Image>().raycastTarget = false;
    }   
    public void OnClick()
    {
        GetComponent<Image>().enabled = false;
        GetComponent<Image>().raycastTarget = false;
    }
}
