using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/* Hauptscript für die 3D-Möbeln und Gegenstände, die man auch mit dem Mauszeiger anwählt, wodurch eine Animation dieselbe wiederum startet.*/
public class R1_3D_FurnitureScript : MonoBehaviour
{
    //Entspricht der Position, indem der Spieler zur entsprechenden Möbeln hingeht.
    public Vector3 dockingPosition;

    public string furnitureName;

    /*Gibt an, ob das Möbelstück bei der Interaktion animiert wird.*/
    public bool isAnimated;

    /*True, wenn das Objekt als Barriere eine Kollision zum Spieler hat. Zusätzlich kann sie nicht durch den Spieler durchqueren.*/
    public bool isBarrier;

    public bool isHeavy;

    /*Gibt an, ob das Objekt einen Rigidbody hat.*/
    public bool hasRigidBody;

    /*Gibt an, ob das Objekt einen Box-Collider hat.*/
    public bool hasBoxCollider;

    /*Gibt an, ob das Objekt einen Mesh-Collider hat.*/
    public bool hasMeshCollider;

    /*Korrekturwerte für die Andockposition des Spielers.*/
    public float dockingPositionXCorrection;
    public float dockingPositionZCorrection;

    public float colliderFactor;

    /* Das Möbelstück ist festgeschraubt, bis alle Schrauben gelöst sind.*/
    public bool isScrewed;

    public Vector3 colliderCenterAdjustment;


    public GameObject meshReference;
    private int screwCount;
    private R1_3D_ContainerScript scriptReference;
    public R1_3D_FurnitureMovementScript furnitureMovementScript;
    protected bool playerIsInteracting;

    public void Start()
    {

        CalcCollider();

        // Screwed furniture starts fully frozen until ScrewCheck finds no screws left.
        if (isScrewed)
        {
            Freeze("freezeAll");
            screwCount = 0;
            // Counts screws after 2 seconds, once the container has been filled.
            StartCoroutine("InitialScrewCheck");
        }

        try
        {
            scriptReference = GetComponent<R1_3D_ContainerScript>();
        }
        catch { Debug.Log("Kein R1_3D_ContainerScript enhalten"); }
        
        if (gameObject.name.Equals("Ventilator"))
        {
            GetComponent<R1_AudioScript>().PlayLoop();
        }
    }

    public void CalcCollider()
    {
        if (meshReference != null)
        {

        }

    }

    public virtual void OnInteractionClick(BaseEventData data)
    {
        CalcDockingPosition();
        // pursuedFurniture must be set before AccessInteractable, which compares it with the
        // current furniture.
        GameObject.Find("Player").GetComponent<WalkerMovement>().pursuedFurniture = furnitureName;
        GameObject.Find("Player").GetComponent<WalkerMovement>().AccessInteractable(dockingPosition);
    }

    public void CalcDockingPosition()
    {
        // The docking spot is on the floor (Y 0), 0.7 toward the camera plus the corrections.
        // Example: position (3,1,2) with zero corrections gives (3,0,1.3).
        dockingPosition = new Vector3(transform.position.x + dockingPositionXCorrection, 0, transform.position.z - 0.7f + dockingPositionZCorrection);
    }

    /*Zählt die Schrauben im Container des Möbelstücks. Sind keine mehr vorhanden, fällt das Möbelstück herunter bzw. beim Ventilator und der Herdplatte wird der Rotor ins Inventar gelegt. */
    public virtual void ScrewCheck()
    {
        // This local count hides the field and starts from zero on every check.
        int screwCount = 0;
        for (int i = 0; i < GetComponentInChildren<R1_3D_ContainerScript>().container.Length; i++)
        {
            if (GetComponentInChildren<R1_3D_ContainerScript>().container[i] != null)
            {
                if (GetComponentInChildren<R1_3D_ContainerScript>().container[i].tag.Equals("R1_Schraube"))
                {
                    screwCount++;
                }
            }
        }
        // A container that never held any screws also reaches this branch.
        if (screwCount == 0)
        {
            if (furnitureMovementScript != null)
            {
                // The collider is enabled first, then the rotation is frozen, before gravity drops
                // the furniture.
                EnableCollider(true);
                Freeze("unfreeze");
                Freeze("freezeAllRotation");
                furnitureMovementScript.ApplyGravity();
            }

            if (gameObject.name.Equals("Ventilator_Main"))
            {
                GameObject.Find("Grid-Texture").GetComponent<MeshRenderer>().enabled = false;
                GameObject.Find("Grid-Texture").GetComponent<BoxCollider>().enabled = false;
            }
            if (gameObject.name.Equals("Ventilator"))
            {
                GetComponent<MeshRenderer>().enabled = false;
                GetComponent<R1_RotorScript>().AddRotorToInventory();
                GetComponent<R1_AudioScript>().Stop();
            }
            if (gameObject.name.Equals("3D_Herdplatte_0"))
            {
                GetComponent<MeshRenderer>().enabled = false;
                GetComponent<R1_RotorScript>().AddRotorToInventory();
            }
        }
    }


    private IEnumerator InitialScrewCheck()
    {
        yield return new WaitForSeconds(2);
        for (int i = 0; i < GetComponent<R1_3D_ContainerScript>().container.Length; i++)
        {
            if (GetComponent<R1_3D_ContainerScript>().container[i] != null)
            {
                if (GetComponent<R1_3D_ContainerScript>().container[i].tag.Equals("R1_Schraube"))
                {
                    screwCount++;
                }
            }
        }
    }

    /*Setzt, ob der Spieler mit dem Möbelstück interagiert; während der Interaktion ist der Collider deaktiviert.*/
    public virtual void SetFurnitureInteraction(bool arg) {
        playerIsInteracting = arg;
        // The collider is off while the player interacts.
        if (arg)
        {
            EnableCollider(false);
        }
        else
        {
            EnableCollider(true);
        }
    }

    //Getter-Methode für die aktuelle Anforderung, ob der Spieler mit der Möbel interagiert.
    public bool GetFurnitureInteraction() { return playerIsInteracting; }

    /*Überprüft ob Spieler mit entsprechendem Möbelstück interagiert und startet die Animation.*/
    public virtual void ChangeAnimation(bool isInteracting)
    {
        if (isAnimated)
        {
            if (isInteracting)
            {
                if (name.Equals("Fridge"))
                {
                    // The fridge's two inner mesh colliders, Cube.010 and Cube.011, are switched
                    // off while it is open; clip 0 plays on opening and clip 1 on closing.
                    GameObject.Find("Cube.010").GetComponent<MeshCollider>().enabled = false;
                    GameObject.Find("Cube.011").GetComponent<MeshCollider>().enabled = false;
                    GetComponent<R1_AudioScript>().Play(0);
                }
                GetComponentInChildren<Animator>().SetBool("isInteracting", true);
            }
            else
            {
                if (name.Equals("Fridge"))
                {
                    GameObject.Find("Cube.010").GetComponent<MeshCollider>().enabled = true;
                    GameObject.Find("Cube.011").GetComponent<MeshCollider>().enabled = true;
                    GetComponent<R1_AudioScript>().Play(1);
                }
                GetComponentInChildren<Animator>().SetBool("isInteracting", false);
            }
        }
    }

    public virtual void TakeAction()
    {

    }

    /*Hält den Spieler auf, wenn das Objekt eine Barriere ist.*/
    void OnTriggerEnter(Collider other)
    {
        if (isBarrier)
        {
            StopPlayer(other);
        }
    }

    /* Der Spieler wird bei einem Trigger-Event zurückgesetzt, aber nicht, wenn er auf einem Möbelstück steht.*/
    private void StopPlayer(Collider other)
    {
        if (other.gameObject.CompareTag("R1_Player"))
        {
            // A player standing on furniture is not pushed back.
            if (!GameObject.Find("Player").GetComponent<WalkerMovement>().GetIsOnFurniture())
            {
                GameObject.Find("Player").GetComponent<WalkerMovement>().StopMovement("exitCollider");
            }
        }
    }


    /*Setzt je nach Fall die Constraints des Rigidbodys.*/
    public void Freeze(string theCase)
    {
        // Without hasRigidBody, this method does nothing.
        if (hasRigidBody)
        {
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

                case "freezyFridge":
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;

                    break;
            }
        }
    }

    /*Aktiviert oder deaktiviert den Collider des Möbelstücks.*/
    private void EnableCollider(bool arg)
    {
        if (hasBoxCollider)
        {
            GetComponent<BoxCollider>().enabled = arg;
        }
        else if (hasMeshCollider)
        {
            // Only the first MeshCollider found among the children is switched.
            GetComponentInChildren<MeshCollider>().enabled = arg;
        }
    }

}
