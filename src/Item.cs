using UnityEngine;

[CreateAssetMenu]
public class Item : ScriptableObject {

    public Sprite sprite;                   //image of the item that shows up in inventory
    public string constantName;             //name of the item
    public GameObject itemGameObject;       //GameObject of the item

    /// <summary>
    /// ScriptableObject instances are created with CreateInstance, which does not run this
    /// constructor.
    /// </summary>
    public Item(Sprite sprite, GameObject item) {
        this.sprite = sprite;
        this.itemGameObject = item;
    }
}
