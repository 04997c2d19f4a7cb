using UnityEngine;
using UnityEngine.UI;
public class M1_CamController : MonoBehaviour
{
    void Start()
    {
        // Tagging this camera as MainCamera makes Unity return it from Camera.main.
        GameObject.Find("M1_Cam").tag = "MainCamera";
    }
}
