/*
 * Escape toggles a pause panel and sets Time.timeScale to 0 or 1 to match. Resuming also closes
 * the exit dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PauseGame : MonoBehaviour {
	public Transform panel;
	public Transform Dialog;
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Pause ();
		}
	}

	public void Pause()
	{
		if (!panel.gameObject.activeInHierarchy) {
			panel.gameObject.SetActive (true);
			Time.timeScale = 0f;

		} else {
			panel.gameObject.SetActive (false);
			Time.timeScale = 1f;
			Dialog.gameObject.SetActive (false);
		}
	}
	public void PressExit(){
		Dialog.gameObject.SetActive (true);

	}
	public void GotoMainMenu()
	{
		// timeScale is restored before leaving, so the menu does not open frozen.
		Time.timeScale = 1f;
		panel.gameObject.SetActive (false);
		// Unloads this object's own scene, then asks SceneController to run LoadS.
		SceneManager.UnloadScene (gameObject.scene.buildIndex);
		GameObject.Find ("Ruler").GetComponent<SceneController> ().StartCoroutine ("LoadS");
	}

	public void ConfirmExit()
	{
        Debug.Log("Spiel verlassen sollte funktionieren");
		Application.Quit ();
	}
}
