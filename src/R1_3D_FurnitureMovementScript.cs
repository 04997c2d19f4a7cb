using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets fallen furniture show up to four push arrows beside it and move when pushed.
/// </summary>
public class R1_3D_FurnitureMovementScript : MonoBehaviour
{

    //Linker Pfeil wird entsprechend mit dem Element Arrow verbunden.
    public GameObject arrow;

    private bool hasFallen;

    //Das Trampolin zeigt seine Pfeile erst, wenn die Super-Handschuhe hergestellt wurden.
    private bool superGlovesCrafted;

    //Positionskorrektur der einzelnen Pfeile. Vier Pfeile können im Sceen erscheinen.
    public Vector3[] arrowPositionCorrection = new Vector3[4];
    //Wählt aus, ob an der passenden Position ein Arrow gespawnt wird.
    public bool[] arrowSpawnSelecta = new bool[4];
    //Gibt an, ob ein Pfeil rechts (true) oder links (false) vom Möbelstück liegt.
    public bool[] arrowPointingDirection = new bool[4];
    /*Die jeweiligen 'ar+Index'-Variablen enthalten die Euler-Rotation des entsprechenden Pfeils.*/
    public float[] ar0 = new float[3];
    public float[] ar1 = new float[3];
    public float[] ar2 = new float[3];
    public float[] ar3 = new float[3];
    /// <summary>
    /// Filled in Start from ar0 to ar3; SpawnArrows reads index i as an X,Y,Z Euler rotation.
    /// </summary>
    private float[][] arrowRotationCorrection = new float[4][];

    //Bei der initiellen Szenen-Ladung, wird ein jeweiliges Arrow-Element in einem Arrow-Slot inserted.
    private GameObject[] arrowContainer = new GameObject[4];

    public bool widgetsInitiallyEnabled;

    public float manualColliderXSize;

    //Mittelpunkt des Box-Colliders des Möbelstücks.
    private Vector3 colliderCenter;

    private Vector3[] widgetPosition = new Vector3[6];

    void Start()
    {
        SetSuperGlovesCrafted(false);

        // Each call fills all four rows, so after these calls every row of the rotation table is
        // set.
        LoadRotationCorrection(ar0);
        LoadRotationCorrection(ar1);
        LoadRotationCorrection(ar2);
        LoadRotationCorrection(ar3);

        // Must run after the rotation table is loaded, since the arrows take their rotation from
        // it.
        SpawnArrows();
        hasFallen = false;
    }

    //Lädt die Gegenstand/Pfeil-Korrelation.
    void LoadRotationCorrection(float[] ar)
    {
        arrowRotationCorrection[0] = ar0;
        arrowRotationCorrection[1] = ar1;
        arrowRotationCorrection[2] = ar2;
        arrowRotationCorrection[3] = ar3;
    }

    /* Lässt das Möbelstück einmalig fallen, aktiviert seinen Sub-Collider und zeigt die Pfeile an. */
    public void ApplyGravity()
    {
        try
        {
            // hasFallen limits this to one time per object.
            if (!hasFallen)
            {
                GetComponent<Rigidbody>().useGravity = true;
                // Expects a scene object named after this one with "_SubCollider" appended. If it
                // is missing, the exception is only logged.
                GameObject.Find(gameObject.name + "_SubCollider").GetComponent<BoxCollider>().enabled = true;
                DisplayInteractionWidgets();

                GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().SetFridgeIsMovable(true);
                hasFallen = true;
                widgetsInitiallyEnabled = true;

                // This applies the freezyFridge constraints to the object named Fridge, whichever
                // furniture is falling.
                GameObject.Find("Fridge").GetComponent<R1_3D_FurnitureScript>().Freeze("freezyFridge");
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
            Debug.Log("Kein Rigidbody vorhanden");
        }
    }

    //Schiebt das Möbelstück in Pfeilrichtung.
    public void Push(int pushIntensity, Vector3 arrowDirection)
    {
        GetComponent<Rigidbody>().AddForce(arrowDirection * pushIntensity, ForceMode.Impulse);
    }

    // Erzeugt die Pfeile mit ihrer Rotation und benennt sie nach dem Möbelstück.
    private void SpawnArrows()
    {
        for (int i = 0; i < arrowSpawnSelecta.Length; i++)
        {
            if (arrowSpawnSelecta[i])
            {
                // Spawned far off-screen and hidden until AttachArrows places them.
                arrowContainer[i] = Instantiate(arrow, new Vector3(-50, -50, -50), Quaternion.Euler(arrowRotationCorrection[i][0], arrowRotationCorrection[i][1], arrowRotationCorrection[i][2]));
                arrowContainer[i].GetComponent<R1_ArrowScript>().CalcArrowDirection();
            }
        }

        EnableArrows(false);

        for (int i = 0; i < arrowContainer.Length; i++)
        {
            if (arrowContainer[i] != null)
            {
                // Removes the "(Clone)" suffix Unity adds, then appends the furniture name and
                // slot. For example, an arrow on Fridge in slot 2 becomes "Arrow_Fridge_2" if the
                // prefab is called Arrow.
                int idx = arrowContainer[i].name.IndexOf("(");
                arrowContainer[i].name = arrowContainer[i].name.Remove(idx);
                arrowContainer[i].name = arrowContainer[i].name + "_" + this.gameObject.name + "_" + i;
                arrowContainer[i].GetComponent<R1_ArrowScript>().furnitureName = arrowContainer[i].gameObject.name;
                arrowContainer[i].GetComponent<R1_ArrowScript>().indicatedObject = this.gameObject;
            }
        }
    }

    //Zeigt die Pfeile an; beim Trampolin erst nach dem Herstellen der Super-Handschuhe.
    public void DisplayInteractionWidgets()
    {
        // The trampoline shows arrows only after the super gloves are crafted; other furniture
        // shows them right away.
        if (gameObject.name.Equals("Trampolin"))
        {
            if (superGlovesCrafted)
            {
                StartCoroutine("AttachArrows");
                EnableArrows(true);
            }
        }
        else
        {
            StartCoroutine("AttachArrows");
            EnableArrows(true);
        }

    }

    //Entscheidet mit dem Argument arg, ob die Pfeile angezeigt werden.
    public void DisplayInteractionWidgets(bool arg)
    {
        if (gameObject.name.Equals("Trampolin"))
        {
            if (superGlovesCrafted)
            {
                if (arg)
                {
                    StartCoroutine("AttachArrows");
                    EnableArrows(arg);
                }
                else
                {
                    StopCoroutine("AttachArrows");
                    EnableArrows(arg);
                }
            }
        }
        else
        {
            if (arg)
            {
                StartCoroutine("AttachArrows");
                EnableArrows(arg);
            }
            else
            {
                StopCoroutine("AttachArrows");
                EnableArrows(arg);
            }
        }
    }

    //Berechnet in jedem Frame die Pfeilpositionen neu.
    IEnumerator AttachArrows()
    {
        // Runs every frame until DisplayInteractionWidgets(false) stops it, so the arrows follow
        // the moving furniture.
        while (true)
        {
            CalcWidgetPosition();
            yield return null;
        }
    }

    //Setzt die Pfeile links oder rechts neben das Möbelstück. Beim Box-Collider zählen Mittelpunkt, Größe und Skalierung, beim Mesh-Collider wird der Pfeil manuell über manualColliderXSize versetzt.
    void CalcWidgetPosition()
    {
        if (GetComponent<R1_3D_FurnitureScript>().hasBoxCollider)
        {
            colliderCenter = GetComponent<BoxCollider>().center;
        }
        else if (GetComponent<R1_3D_FurnitureScript>().hasMeshCollider)
        {
        }

        for (int i = 0; i < arrowSpawnSelecta.Length; i++)
        {
            if (arrowSpawnSelecta[i])
            {
                if (!arrowPointingDirection[i])
                {
                    if (GetComponent<R1_3D_FurnitureScript>().hasBoxCollider)
                    {
                        // The X offset is 0.75 of the scaled collider width. Example: center 0,
                        // size 2, scale 1 puts the arrow 1.5 to the left. Y and Z come from
                        // arrowPositionCorrection.
                        arrowContainer[i].transform.position = transform.position + new Vector3((colliderCenter.x - GetComponent<BoxCollider>().size.x * transform.localScale.x * 0.75f), arrowPositionCorrection[i].y, arrowPositionCorrection[i].z);
                    }
                    else if (GetComponent<R1_3D_FurnitureScript>().hasMeshCollider)
                    {
                        // Mesh-collider furniture uses the fixed offset manualColliderXSize
                        // instead.
                        arrowContainer[i].transform.position = transform.position + new Vector3(-manualColliderXSize, arrowPositionCorrection[i].y, arrowPositionCorrection[i].z);
                    }
                }
                else
                {
                    if (GetComponent<R1_3D_FurnitureScript>().hasBoxCollider)
                    {
                        arrowContainer[i].transform.position = transform.position + new Vector3((colliderCenter.x + GetComponent<BoxCollider>().size.x * transform.localScale.x * 0.75f), arrowPositionCorrection[i].y, arrowPositionCorrection[i].z);
                    }
                    else if (GetComponent<R1_3D_FurnitureScript>().hasMeshCollider)
                    {
                        arrowContainer[i].transform.position = transform.position + new Vector3(manualColliderXSize, arrowPositionCorrection[i].y, arrowPositionCorrection[i].z);
                    }
                }
            }
        }
    }

    //Ein Turn-on und Turnoff-Angebot, ob ein entsprechender Pfeil aktiv ist, oder nicht.
    void EnableArrows(bool arg)
    {
        for (int i = 0; i < arrowContainer.Length; i++)
        {
            if (arrowContainer[i] != null)
            {
                // Hiding the collider as well keeps hidden arrows from receiving clicks.
                arrowContainer[i].GetComponent<SpriteRenderer>().enabled = arg;
                arrowContainer[i].GetComponent<BoxCollider>().enabled = arg;
            }
        }
    }

    public void SetSuperGlovesCrafted(bool arg) { superGlovesCrafted = arg; }

}
