using UnityEngine;

/* Die Hauptfunktion dieses Scripts ist die benötigten Informationen zu den Gegenständen in einem Möbelstück zu liefern.*/
public class R1_3D_ContainerScript : R1_3D_FurnitureScript {
    //Die im Möbelstück enthaltenen Gegenstände.
    public GameObject[] container;

    //Gibt pro Slot an, ob der Gegenstand bei der Interaktion erzeugt werden soll.
    public bool[] interactionSpawnBooleanList;

    /// <summary>
    /// Unity calls this Start rather than the base one, so the base setup is invoked explicitly.
    /// </summary>
    void Start()
    {
        base.Start();
        Enable(true); //Erlaubt Pickup-Interaktion
    }

    /* Fügt einen Gegenstand einem leeren Container-Slot zu. Der neue Gegenstand bekommt diesen Container als aktuellen Container mitgeteilt. Die Methode ist überladen. */
    public void AddItem(GameObject itemToAdd)
    {
        // Stores a clone in the first empty slot. If every slot is full, nothing is added or
        // cloned.
        for (int i = 0; i < container.Length; i++)
        {
            if (container[i] == null)
            {
                container[i] = Instantiate(itemToAdd, itemToAdd.transform.position, itemToAdd.transform.rotation);
                container[i].GetComponent<R1_PickUp>().containingContainer = gameObject;
                return;
            }
        }
    }

    public void AddItem(GameObject itemToAdd, Vector3 position)
    {
        for (int i = 0; i < container.Length; i++)
        {
            if (container[i] == null)
            {
                container[i] = Instantiate(itemToAdd, position, itemToAdd.transform.rotation);
                // This overload expects the item to carry an R1_ScrewScript rather than an
                // R1_PickUp.
                container[i].GetComponent<R1_ScrewScript>().containingContainer = gameObject;
                return;
            }
        }
    }

    //Entfernt die gewünschte Element/das gewünschtes Gegenstand aus den Container
    public void Remove(string name)
    {
        for (int i = 0; i < container.Length; i++)
        {
            // Matches by exact name, and only the first matching slot is cleared.
            if (container[i] != null && container[i].name.Equals(name))
            {
                container[i] = null;
                return;
            }
        }
    }


    //Erzeugt alle Gegenstände, deren Slot in der Liste markiert ist, und leert diese Slots.
    public void InteractionSpawn()

    {
        // Indexes container with the same i, so the spawn list must not be longer than the
        // container.
        for (int i = 0; i < interactionSpawnBooleanList.Length; i++)
        {
            if (interactionSpawnBooleanList[i] && container[i] != null)
            {
                // Emptying the slot ensures each marked item is spawned only once.
                Instantiate(container[i]);
                container[i] = null;

            }
        }
    }

    //Die Gegenstände sind nur aufhebbar, während der Spieler mit dem Möbelstück interagiert.
    public void SetPickUpsPickable()
    {
        if (GetComponent<R1_3D_FurnitureScript>().GetFurnitureInteraction())
        {
            Enable(true);
        }
        else
        {
            Enable(false);
        }
    }

    //Setzt, ob die enthaltenen Gegenstände aufgehoben werden können.
    public void Enable(bool arg)
    {
        for (int i = 0; i < container.Length; i++)
        {
            if (container[i] != null)
            {
                try
                {
                    // Items without an R1_PickUp are skipped by the catch.
                    container[i].GetComponent<R1_PickUp>().isPickable = arg;
                }
                catch { }
            }
        }
    }


    override public void TakeAction()
    {
        // Pickability is updated from the current interaction flag before the marked items are
        // spawned.
        base.TakeAction();
        SetPickUpsPickable();
        InteractionSpawn();
    }
}
