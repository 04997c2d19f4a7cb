/*
 * Starts the game on click by stopping the start-screen music and running the scene controller's
 * intro load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Start_Button : MonoBehaviour {


    bool started;
    public void OnClick()
    {
        if (started == false)
        {
            GameObject.Find("Music").GetComponent<StartScreen_MusicScript>().Stop();

            GameObject.Find("Ruler").GetComponent<SceneController>().StartCoroutine("LoadIntro");
            // Later clicks do nothing.
            started = true;
        }
    }
}
