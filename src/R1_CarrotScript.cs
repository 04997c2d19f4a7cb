/*
 * Holds a frozen body until it is clicked, then pushes it out with an impulse, destroys the listed
 * container objects and puts a new copy of the reference object into the inventory, playing two
 * sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class R1_CarrotScript : MonoBehaviour
{
    public GameObject carrotReference;

    public GameObject[] container;

    void Start ()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }
	
    public void OnClick(BaseEventData data)
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, -20), ForceMode.Impulse);
        DestroyCarrots();
        GetComponent<R1_AudioScript>().Play();
        Item itemScript = ScriptableObject.CreateInstance<Item>();
        // The inventory item wraps a fresh instance, not this object, which keeps moving in the
        // scene.
        itemScript.itemGameObject = Instantiate(carrotReference);
        itemScript.sprite = itemScript.itemGameObject.GetComponent<SpriteRenderer>().sprite;
        GameObject.Find("Canvas").GetComponent<Inventory>().AddItem(itemScript,false);
        GameObject.Find("Raum").GetComponent<R1_AudioScript>().Play(0);
    }

    private void DestroyCarrots()
    {
        foreach (GameObject go in container)
        {
            Destroy(go);
        }
    }
}
