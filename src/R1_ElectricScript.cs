/*
 * Acts as a cuttable switch: after a one-second delay it disables the ventilator's first screw,
 * and a click while the GhostHook holds an item tagged R1_Gartenschere runs Cut.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class R1_ElectricScript : MonoBehaviour
{
    private bool activated;

    void Start()
    {
        StartCoroutine("InitializeScrews"); //Verzögert den HideScrew()-Aufruf des Akkuschraubers um eine Zeiteinheit
        activated = true;
    }

    private IEnumerator InitializeScrews()
    {
        yield return new WaitForSeconds(1);
        // Until Cut runs, the first screw in the ventilator container cannot be used.
        GameObject.Find("Ventilator").GetComponent<R1_3D_ContainerScript>().container[0].GetComponent<R1_ScrewScript>().screwEnabled = false;
    }

    public void OnInteractionClick(UnityEngine.EventSystems.BaseEventData data)
    {
        if (activated && GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().GetAttachedItemTag().Equals("R1_Gartenschere"))
        {
            Cut();
        }
    }
	
    public void Cut()
    {
        //Enable - Schrauber wird angebracht
        GameObject.Find("Ventilator").GetComponent<R1_3D_ContainerScript>().container[0].GetComponent<R1_ScrewScript>().screwEnabled = true;
        //Schaltkasten schaltet Strom ab
        GameObject.Find("Ventilator").GetComponent<R1_AudioScript>().StartCoroutine("TurnOff");
        //Kabel, die reinführen in den Schaltkasten / Animation - Kabel ist jetzt draußen
        GameObject.Find("Kabel_ausgeschnitten_0").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("Kabel_ausgeschnitten_1").GetComponent<SpriteRenderer>().enabled = true;
        //Animation - Cutter
        GetComponent<SkinnedMeshRenderer>().enabled = false;
        // Clearing the flag after the visual steps makes OnInteractionClick ignore any later
        // click.
        activated = false;
        GetComponent<R1_AudioScript>().Play();
        // Drops this open condition from the controller's list.
        GameObject.Find("Raum").GetComponent<R1_GlobalController>().conditionList.Remove("Ventilator ausschalten?");
    }
}
