/*
 * Moves the player in the room and ties movement to furniture interaction. Clicks on the ground or
 * on furniture go through OrderTo, which stops the running MoveTo coroutine and starts a new one;
 * MoveTo steps the player each frame until CheckIfArrived matches the target to three decimals. On
 * arrival at furniture, the pursued name becomes currentFurniture and SetFurnitureState starts the
 * interaction; it is ended by later clicks or by ResetPlayer. Jump, AirForce and the trigger and
 * collision handlers manage the physics jump and landing, and they coordinate with the objects
 * named "Trampolin" and "Fridge".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class WalkerMovement : MonoBehaviour
{

    /// <summary>
    /// Units per second passed to Vector3.MoveTowards, so each frame moves at most speed *
    /// Time.deltaTime.
    /// </summary>
    public float speed;

    /// <summary>
    /// Static, so one value is shared by every instance: 1 means walking right, -1 left, 0
    /// standing.
    /// </summary>
    public static int walkingDirection;

    private Vector3 destinationPosition;

    /// <summary>
    /// Set to the current position whenever a move is stopped, so it holds where the latest
    /// movement started; exitCollider uses it to know the direction of approach.
    /// </summary>
    private Vector3 originPosition;

    private Vector3 entryVector;

    private bool walkingToFurniture;

    /// <summary>
    /// True while the player is backing out of a barrier; new ground or furniture orders are
    /// ignored until arrival clears it.
    /// </summary>
    private bool leavingCollider;

    private bool isJumping;

    public string pursuedFurniture;

    private string currentFurniture;

    public bool isEquipped;

    public bool isOnTrampoline;

    private bool isOnFurniture;

    //Reset all boolean variables
    public void ResetPlayer()
    {
        // Passing false may also switch the fridge arrows back on, see SetIsOnFurniture.
        SetIsOnFurniture(false);
        isOnTrampoline = false;
        isJumping = false;
        leavingCollider = false;
        SetWalkingDirection(0);

        // Ends the current interaction and clears currentFurniture; any exception thrown by it is
        // discarded.
        try { SetFurnitureState(false); } catch { }
    }

    void Start()
    {
        currentFurniture = null;
        pursuedFurniture = null;
        walkingToFurniture = false;
        isEquipped = false;
        leavingCollider = false;
        SetWalkingDirection(0);
        SetIsOnFurniture(false);
        originPosition = this.transform.position;
    }

    /* Beginnt den Sprung des Spielers. Da der Spieler einen Kompletten Kreis durchführen soll, wird die Funktion unfreeze aufgerufen. Wenn der Spieler von einem trampolin-ähnlichen Objekt zurück auf den Boden fällt, wird die Funktion freezeAll aufgerufen wodurch der Körper des Spielers immer senkrecht auf dem Boden steht, mit dem Gesicht immer zur Kamera gewandt. */
    public void Jump(int jumpIntensity)
    {
        // The second call replaces the first, so while flying the body keeps rotation and Z
        // position frozen.
        Freeze("unfreeze");
        Freeze("freezeFlying");
        isJumping = true;

        Camera.main.GetComponent<R1_CamController>().SetPlayerIsJumping(true);

        GetComponent<Rigidbody>().AddForce(jumpIntensity * new Vector3(0, 1, 0), ForceMode.Impulse);
        GetComponent<Rigidbody>().useGravity = true;
        // Started by name so that the landing handlers can end it with StopCoroutine("AirForce").
        StartCoroutine("AirForce");
    }

    //Wenn sich der Spieler vom Trampolin springt, kann er mit den Pfeiltasten Kraft ausüben.
    IEnumerator AirForce()
    {
        while (true)
        {
            // Left takes precedence when both keys are held; ForceMode.Acceleration ignores mass,
            // so the push does not depend on the body's weight.
            if (Input.GetKey("left"))
            {
                GetComponent<Rigidbody>().AddForce(Vector3.left * 10f, ForceMode.Acceleration);
            }
            else if (Input.GetKey("right"))
            {
                GetComponent<Rigidbody>().AddForce(Vector3.right * 10f, ForceMode.Acceleration);
            }

            yield return null;
        }
    }

    /* Trifft der spieler mit seinem Collider auf einen anderen, bewegt er sich nur wärend er auf das Möbelstück zuläuft*/
    public void StopMovement(string theCase)
    {
        switch (theCase)
        {
            // Normal end of a move: the running MoveTo is stopped and the player goes idle.
            case "finish":
                StopCoroutine("MoveTo");
                originPosition = this.transform.position;
                SetPlayerIdle();
                break;

            // Used by OrderTo before every new move, so two MoveTo coroutines never run together.
            case "change":
                StopCoroutine("MoveTo");
                originPosition = this.transform.position;
                break;

            // Sends the player a short step back against the direction of approach. For example,
            // from origin (0,0,0) towards (4,0,3), the normalized vector is (0.8,0,0.6), clamped
            // to length 0.15 it is (0.12,0,0.09), and the player walks to position minus that. A
            // zero entry vector normalizes to zero, so the target is the current position.
            case "exitCollider":
                leavingCollider = true;
                entryVector = destinationPosition - originPosition;
                OrderTo(this.transform.position - Vector3.ClampMagnitude(Vector3.Normalize(entryVector), .15f));
                break;

        }
    }

    //Setzt den Spieler, wenn er am Zielpunkt angekommen ist, in den Idle-Modes. (Stillstand)
    public void SetPlayerIdle()
    {
        SetWalkingDirection(0);
        GetComponentInChildren<WalkerAnimatorScript>().SetWalkingToFrontOrBack(0);

        if ((!GetComponentInChildren<WalkerAnimatorScript>().GetIsFlying()))
        {
            // Plays clip 3 of the child audio script once at volume 0.6, but not while the
            // animator reports flying.
            GetComponentInChildren<R1_AudioScript>().audioSource.PlayOneShot(GetComponentInChildren<R1_AudioScript>().clip[3], 0.6f);
        }
    }

    //Spieler bewegt sich auf das aktuell gewählte Objekt zu und interagiert damit.
    public void AccessInteractable(Vector3 interactableDockingPosition)
    {
        if (!isEquipped && !leavingCollider)
        {
            // When standing on furniture, the player is first placed at that furniture's
            // recomputed docking position before walking off.
            if (isOnFurniture)
            {
                GameObject.Find(currentFurniture).GetComponent<R1_3D_FurnitureScript>().CalcDockingPosition();
                this.transform.position = GameObject.Find(currentFurniture).GetComponent<R1_3D_FurnitureScript>().dockingPosition;
                SetIsOnFurniture(false);
            }

            // pursuedFurniture was set by the clicked furniture just before this call; a different
            // target ends the interaction with the current one.
            if (!pursuedFurniture.Equals(currentFurniture) && currentFurniture != null)
            {
                SetFurnitureState(false);
            }

            destinationPosition = interactableDockingPosition;
            walkingToFurniture = true;
            OrderTo(destinationPosition);
        }
    }

    //Spieler bewegt sich an die gewählte Stelle.
    public void OnGroundClick(BaseEventData data)
    {
        // Ground clicks are accepted unless the player is equipped, except when the ghost hook
        // holds an item tagged "R1_Rotorschrauber".
        if (!isEquipped || GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().GetAttachedItemTag().Equals("R1_Rotorschrauber"))
        {
            if (!leavingCollider)
            {
                if (isOnFurniture)
                {
                    GameObject.Find(currentFurniture).GetComponent<R1_3D_FurnitureScript>().CalcDockingPosition();
                    this.transform.position = GameObject.Find(currentFurniture).GetComponent<R1_3D_FurnitureScript>().dockingPosition;
                    SetIsOnFurniture(false);
                }

                // The event data must be a PointerEventData; its raycast world position becomes
                // the target.
                PointerEventData p = (PointerEventData)data;

                pursuedFurniture = null;

                if (currentFurniture != null)
                {
                    SetFurnitureState(false);
                }

                destinationPosition = p.pointerCurrentRaycast.worldPosition;
                walkingToFurniture = false;
                OrderTo(destinationPosition);
            }
        }
    }

    /* Wird aufgerufen, wenn der Spieler sich bewegen soll. Vor jeder neuen Bewegung ist es notwendig alte Bewegungen einzustellen. */
    public void OrderTo(Vector3 destination)
    {
        StopMovement("change");
        // Started by name so StopCoroutine("MoveTo") in StopMovement can stop it.
        StartCoroutine("MoveTo", destination);
    }

    /* Umliegender Code der Iteration der Methode translateTo, wird bis zur Zielkoordinate vollzogen. */
    public IEnumerator MoveTo(Vector3 destination)
    {
        // Waits 0.1 seconds before the first step of each move.
        yield return new WaitForSeconds(.1f);
        while (!CheckIfArrived(this.transform.position, destination))
        {
            // MoveTowards never overshoots, so the loop ends once the rounded coordinates match.
            TranslateTo(destination);
            yield return null;
        }
    }

    /*Bewegt sich auf Zielkoordinate zu*/
    void TranslateTo(Vector3 destination)
    {
        EstimateWalkingDirection(destination);
        CheckAngle(destination);
        this.transform.position = Vector3.MoveTowards(this.transform.position, destination, speed * Time.deltaTime);
    }

    /* Berechnet, ob der Spieler auf einem Zielpunkt angekommen ist.*/
    public bool CheckIfArrived(Vector3 current, Vector3 destination)
    {
        // Rounds each axis to three decimals: 1.2344 and 1.2341 both become 1.234 and count as
        // arrived. Arrival is handled inside this check, so it must only be called when the player
        // should stop.
        if (System.Math.Round(current.x, 3) == System.Math.Round(destination.x, 3)
         && System.Math.Round(current.y, 3) == System.Math.Round(destination.y, 3)
         && System.Math.Round(current.z, 3) == System.Math.Round(destination.z, 3))
        {

            StopMovement("finish");

            // Arrival at furniture promotes the pursued name to currentFurniture before
            // SetFurnitureState, because that method looks the object up by currentFurniture.
            if (walkingToFurniture)
            {
                currentFurniture = pursuedFurniture;
                walkingToFurniture = false;
                SetFurnitureState(true);
                pursuedFurniture = null;
            }

            if (leavingCollider)
            {
                leavingCollider = false;
            }

            return true;
        }

        return false;
    }

    /* Berechnet, in welche Laufrichtung der Spieler geht. Dafür muss die Z-Koordinnate immer konstant bleiben. */
    void EstimateWalkingDirection(Vector3 destination)
    {
        // Only X decides the direction; a target at the same X gives 0.
        if ((destination.x > this.transform.position.x))
        {
            SetWalkingDirection(1);
        }
        else if ((destination.x < this.transform.position.x))
        {
            SetWalkingDirection(-1);
        }
        else
        {
            SetWalkingDirection(0);
        }
    }

    //Getter-Methoden von Laufrichtung und Animationszuständen
    static public int GetWalkingDirection() { return walkingDirection; }
    static void SetWalkingDirection(int n) { walkingDirection = n; }

    public void SetIsOnFurniture(bool arg)
    {
        if (arg)
        {
            // The fridge arrows are hidden while the player stands on furniture and shown again
            // afterwards, but only once ApplyGravity has set widgetsInitiallyEnabled. An object
            // named "Fridge" with a movement script must exist.
            if (GameObject.Find("Fridge").GetComponent<R1_3D_FurnitureMovementScript>().widgetsInitiallyEnabled)
            {
                GameObject.Find("Fridge").GetComponent<R1_3D_FurnitureMovementScript>().DisplayInteractionWidgets(false);
            }
        }
        else
        {
            if (GameObject.Find("Fridge").GetComponent<R1_3D_FurnitureMovementScript>().widgetsInitiallyEnabled)
            {
                GameObject.Find("Fridge").GetComponent<R1_3D_FurnitureMovementScript>().DisplayInteractionWidgets(true);
            }
        }

        isOnFurniture = arg;
    }

    public bool GetIsOnFurniture() { return isOnFurniture; }

    public bool GetIsJumping() { return isJumping; }

    //Setzt je nach Fall die Constraints des Rigidbodys des Spielers.
    void Freeze(string theCase)
    {
        // Unknown case strings leave the constraints unchanged.
        switch (theCase)
        {
            case "freezeAll":
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                break;
            case "freezeAllRotation":
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                break;
            case "unfreeze":
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

                break;

            case "freezeFlying":
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;

                break;
        }
    }

    //Beide Abfragen, ob der Spieler entweder auf dem Trampolin, auf der Anhöhe oder auf dem Kühlschrank gelandet ist, es berechnet die entsprechenden Änderungen.
    void OnTriggerEnter(Collider collider)
    {
        // Landings are only handled while a jump is in progress.
        if (isJumping)
        {
            if (collider.tag.Equals("R1_Trampolin"))
            {
                isJumping = false;

                GetComponent<Rigidbody>().useGravity = false;

                Camera.main.GetComponent<R1_CamController>().SetPlayerIsJumping(false);

                // Landing on the trampoline stops its DragPlayer and TrackKey coroutines and marks
                // it as interacting again.
                GameObject.Find("Trampolin").GetComponent<R1_TrampolineScript>().StopCoroutine("DragPlayer");
                GameObject.Find("Trampolin").GetComponent<R1_TrampolineScript>().StopCoroutine("TrackKey");

                GameObject.Find("Trampolin").GetComponent<R1_TrampolineScript>().SetFurnitureInteraction(true);
                StopCoroutine("AirForce");
                Freeze("freezeAll");
            }
            else if (collider.tag.Equals("R1_Kühlschrank"))
            {
                isJumping = false;

                GetComponent<Rigidbody>().useGravity = false;
                Camera.main.GetComponent<R1_CamController>().SetPlayerIsJumping(false);
                GameObject.Find("Trampolin").GetComponent<R1_TrampolineScript>().SetFurnitureInteraction(false);
                SetIsOnFurniture(true);

                StopCoroutine("AirForce");
                // Fridge and plateau landings lift the player by 0.1, mark it as on furniture and
                // restart the trampoline's TrackKey.
                transform.position = transform.position + new Vector3(0, 0.1f, 0);
                Freeze("freezeAll");
                GameObject.Find("Trampolin").GetComponent<R1_TrampolineScript>().StartCoroutine("TrackKey");
            }
            else if (collider.tag.Equals("R1_Plateu"))
            {
                isJumping = false;

                GetComponent<Rigidbody>().useGravity = false;
                Camera.main.GetComponent<R1_CamController>().SetPlayerIsJumping(false);
                GameObject.Find("Trampolin").GetComponent<R1_TrampolineScript>().SetFurnitureInteraction(false);
                SetIsOnFurniture(true);

                StopCoroutine("AirForce");
                transform.position = transform.position + new Vector3(0, 0.1f, 0);
                Freeze("freezeAll");
                GameObject.Find("Trampolin").GetComponent<R1_TrampolineScript>().StartCoroutine("TrackKey");
            }
        }
    }

    //Landet der Spieler nach einem Sprung auf dem Boden, wird er wieder auf die Höhe 0 gesetzt.
    void OnCollisionEnter(Collision collision)
    {
        if (isJumping)
        {
            if (collision.collider.tag.Equals("R1_Boden"))
            {
                isJumping = false;

                GetComponent<Rigidbody>().useGravity = false;

                Camera.main.GetComponent<R1_CamController>().SetPlayerIsJumping(false);
                GameObject.Find("Trampolin").GetComponent<R1_TrampolineScript>().SetFurnitureInteraction(false);

                StopCoroutine("AirForce");
                Freeze("freezeAll");
                // Snaps the player back to height 0 on the floor.
                transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            }
        }
    }

    /* Wird ausgerufen, wenn sich der Spieler im Kühlschrank befindet. Die Funktion verkleinert den Spieler bis zur Mindestgröße. */
    public IEnumerator Shrink()
    {
        // Shrinks X and Y by 0.01 per frame and leaves Z alone; the loop ends once X drops below
        // 1.5.
        while (transform.localScale.x >= 1.5f)
        {
            transform.localScale = new Vector3(transform.localScale.x - 0.01f, transform.localScale.y - 0.01f, transform.localScale.z);
            yield return null;
        }
    }

    //Berechnet die Blickrichtung des Spieler's, wenn er sich in eine bestimmte Position bewegen will.
    public void CheckAngle(Vector3 v)
    {
        Vector2 origin = new Vector2(this.transform.position.x, this.transform.position.z);
        // Holds the offset from the player to the target in the X/Z plane, with Z stored in the
        // vector's y.
        Vector2 destination = new Vector2((v.x - origin.x), (v.z - origin.y));

        // Moving towards smaller Z compares against (0,-1): from (0,0) to (1,-3) the angle is
        // about 18 degrees, giving -1; to (3,-1) it is about 72 degrees, giving 0. Equal Z takes
        // the forward branch, where a pure sideways move gives 90 degrees and 0.
        if (origin.y > v.z)
        {
            Vector2 backwardDirection = new Vector2(0, -1);
            float angle = Mathf.Abs(Vector2.Angle(backwardDirection, destination));

            if (angle < 45)
            {
                GetComponentInChildren<WalkerAnimatorScript>().SetWalkingToFrontOrBack(-1);
            }
            else
            {
                GetComponentInChildren<WalkerAnimatorScript>().SetWalkingToFrontOrBack(0);
            }
        }
        else
        {
            Vector2 forwardDirection = new Vector2(0, 1);
            float angle = Mathf.Abs(Vector2.Angle(forwardDirection, destination));

            if (angle < 45)
            {
                GetComponentInChildren<WalkerAnimatorScript>().SetWalkingToFrontOrBack(1);
            }
            else
            {
                GetComponentInChildren<WalkerAnimatorScript>().SetWalkingToFrontOrBack(0);
            }
        }
    }

    //Omgebung für den Interaktionsablauf

    #region InteractionRoutine
    public void SetFurnitureState(bool arg)
    {
        // Runs first so that the furniture's interaction flag is set before TakeAction; the
        // container's TakeAction reads that flag to decide whether items are pickable.
        SetPlayerInteracting(arg);
        GameObject.Find(currentFurniture).GetComponent<R1_3D_FurnitureScript>().ChangeAnimation(arg);
        GameObject.Find(currentFurniture).GetComponent<R1_3D_FurnitureScript>().TakeAction();
        // Cleared only after ChangeAnimation and TakeAction, which still need to find the
        // furniture by this name.
        if(!arg)
            currentFurniture = null;
    }

    public void SetPlayerInteracting(bool arg) {
        try {
            // Starting the interaction disables the furniture's collider, and ending it enables it
            // again; any exception is logged instead of thrown.
            GameObject.Find(currentFurniture).GetComponent<R1_3D_FurnitureScript>().SetFurnitureInteraction(arg);
            GetComponentInChildren<WalkerAnimatorScript>().SetAnimatorInteraction(arg);
        } catch (System.Exception e) {
            Debug.Log(e);
        }
    }

    #endregion

}
