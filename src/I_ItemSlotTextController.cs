/*
 * Shows a slot's stack label only once the count is above zero, displaying count + 1. For example,
 * a count of 1 shows "2".
 */
using UnityEngine;
using UnityEngine.UI;

public class I_ItemSlotTextController : MonoBehaviour
{
    private int count;

    private void Start()
    {
        count = 0;

        GetComponent<Text>().enabled = false;
    }

    public void SetCount(int x)
    {
        count = x;
        CheckToEnable();
    }

    public void IncreaseCount()
    {
        count++;
        CheckToEnable();
    }

    public int GetCount()
    {
        return count;
    }

    private void CheckToEnable()
    {
        // A count of zero or below never hides a label that is already shown.
        if (count > 0)
        {
            GetComponent<Text>().text = (count + 1).ToString();
            GetComponent<Text>().enabled = true;
        }
    }
}
