using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Arrow control that pushes its indicatedObject; holding the pointer down builds up push strength,
/// releasing it sends the push.
/// </summary>
public class R1_ArrowScript : R1_3D_FurnitureScript
{
    public GameObject indicatedObject;
    protected Vector3 arrowDirection;
    protected float pushIntensity;
    protected int arrowColor;

    private void Start()
    {
        base.Start();
    }

    //OnClick, wenn ein Arrow ausgewählt wird
    public override void OnInteractionClick(BaseEventData data)
    {
        // Only reacts while interaction is not yet allowed; the Trampolin arrow is excluded
        // because its permission comes from the gloves, not from playerIsInteracting.
        if (!CheckIfInteractionIsAllowed() && !indicatedObject.name.Equals("Trampolin"))
        {
            base.OnInteractionClick(data);
            // Polls until the player is interacting, then turns the arrow green once.
            StartCoroutine("WaitForInteractingPlayer");
        }
    }
    public void OnPointerDown(BaseEventData data)
    {
        // Wird der Arrow in ausgewählter Farbe angezeigt UND ist das Bewegen des indicatedObjects erlaubt => Anfangsdruck richtet sich nach "Magnethandschuhe"
        if (CheckIfInteractionIsAllowed() && CheckIfMovingIsAllowed())
        {
            // Pushes always start from zero strength, so a release on the first frame pushes with
            // 0.
            pushIntensity = 0; //Start bei Mindestbetrag
            StartCoroutine("CalcPushIntensity"); //Steigerung der Schubstärke
        }
    }
    public void OnPointerUp(BaseEventData data)
    {
        // Wird der Arrow in gezeichnet UND ist das Bewegen des indicatedObjects erlaubt => Verlinkung auf indicatedObject.Push()
        if (CheckIfInteractionIsAllowed() && CheckIfMovingIsAllowed())
        {
            StopCoroutine("CalcPushIntensity");
            // The float strength is truncated to int here; 20 per frame means about 6 frames give
            // 120.
            indicatedObject.GetComponent<R1_3D_FurnitureMovementScript>().Push((int)pushIntensity, arrowDirection);
            // Resets the tint to white after the push.
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Runs every frame until OnPointerUp stops it; pushIntensity grows without limit while held.
    /// </summary>
    protected IEnumerator CalcPushIntensity()
    {
        while (true) //Werte werden genutzt, solange die Maustaste nicht losgelassen wird
        {
            pushIntensity += 20f;
            // Colour step is half the strength: 20 per frame gives green 10, 20, 30 and reaches
            // 255 after about 26 frames.
            arrowColor = (int)pushIntensity / 2;
            if (arrowColor <= 255) //1. Phase des Farbverlaufs (grün wird erhöht)
            {
                // Color32 takes bytes, so the blue value 1 is nearly black-blue, not full blue.
                GetComponent<SpriteRenderer>().color = new Color32(0, (byte)arrowColor, 1, 255);
            }
            else //2. Phase des Farbverlaufs
            {
                // Past 255 the Color overload takes 0..1 floats, so arrowColor / 255f is the part
                // that changes.
                GetComponent<SpriteRenderer>().color = new Color(0, 1, 255f - arrowColor / 255f, 1);
            }
            yield return null;
        }
    }

    //Testet, i. folg. Fall, die magnetischen Handschuhe werden getestet 
    protected bool CheckIfInteractionIsAllowed()
    {         
        // The Trampolin arrow is gated only on the magnet gloves being held on the GhostHook.
        if (indicatedObject.name.Equals("Trampolin"))
        {
            if (GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().GetAttachedItemTag().Equals("R1_Magnethandschuhe"))
            {
                return true;
            }
            return false;
        }
        else
        {
            return playerIsInteracting;
        }
    }

    /// <summary>
    /// Heavy objects need the magnet gloves; otherwise a hint is shown and false is returned.
    /// </summary>
    protected bool CheckIfMovingIsAllowed()
    {
        // Wenn ein schwerer Gegenstand verwendet wird, dann prüfe auf Magnethandschuhe
        if (indicatedObject.GetComponent<R1_3D_FurnitureScript>().isHeavy)
        {
            if (GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().GetAttachedItemTag().Equals("R1_Magnethandschuhe"))
            {
                return true; //Magnethandschuhe - Cooler Stoff *__*
            }
            Debug.Log("Der Gegenstand ist leider zu schwer"); //DEBUG
            //Text einblenden
            IEnumerator coroutine = GameObject.Find("Raum").GetComponent<R1_GlobalController>().ShowMessage("Den Kühlschrank kann ich ohne Ausrüstung so nicht schieben","Anm.d. Aliens: Donny wurde nicht wegen seiner Stärke auserwählt...", "style");
            // ShowMessage ignores calls while another message is shown, so repeated presses do not
            // stack hints.
            GameObject.Find("Raum").GetComponent<R1_GlobalController>().StartCoroutine(coroutine);
        }
        else
        {
            //Ist der Gegenstand nicht schwer, darf er bewegt werden
            return true;
        }
        return false;
    }
   

    /// <summary>
    /// Keeps running until InitalColorChange stops it from inside, so the colour change happens
    /// once.
    /// </summary>
    protected IEnumerator WaitForInteractingPlayer()
    {

        while (true)
        {
            if (playerIsInteracting) //Beende Coroutine nach einmaligem Aufruf der anderen Methode
            {
                InitalColorChange();
            }
            yield return null;
        }
    }

    protected void InitalColorChange()
    {
        StopCoroutine("WaitForInteractingPlayer");
        GetComponent<SpriteRenderer>().color = new Color(0, 1, 0, 1);
    }

    public override void SetFurnitureInteraction(bool arg)
    {
        playerIsInteracting = arg;
    }

    /// <summary>
    /// Derives the push axis from the arrow's rotation; angles are rounded to whole degrees before
    /// comparing.
    /// </summary>
    public void CalcArrowDirection()
    {       
        Vector3 rotation = transform.eulerAngles;
        if (Mathf.Round(rotation.x) == 0 && Mathf.Round(rotation.y) == 0 && Mathf.Round(rotation.z) == 0)
        {
            arrowDirection = new Vector3(1, 0, 0);
        }
        else if (Mathf.Round(rotation.x) == 0 && Mathf.Round(rotation.y) == 0 && Mathf.Round(rotation.z) == 180)
        {           
            arrowDirection = new Vector3(-1, 0, 0);
        }
        else if (Mathf.Round(rotation.x) == 90)
        {         
            // With x at 90 and any other y, arrowDirection keeps its previous value.
            if (Mathf.Round(rotation.y) == 90)
            {
                arrowDirection = new Vector3(0, 0, -1);
            }
            else if (Mathf.Round(rotation.y) == 270)
            {           
                arrowDirection = new Vector3(0, 0, 1);
            }
        }
    }

    public Vector3 GetArrowDirection()
    {
        return arrowDirection;
    }
    
}
