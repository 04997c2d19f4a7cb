/*
 * Shows a green win summary or red loss message, holds it two seconds, then fades it out and
 * clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class M1_TextController : MonoBehaviour
{
    public Font font;

	public IEnumerator ShowEndText(bool won)
	{
        GetComponent<Text>().font = font;
		if (won)
		{
            // The summary pulls finish time, reindeer count and try count from the SceneController
            // on the Ruler object.
            GetComponent<Text>().text = "Humans win \n Rätsel gelöst in " + GameObject.Find("Ruler").GetComponent<SceneController>().GetFinishTime() + "\n" + GameObject.Find("Ruler").GetComponent<SceneController> ().destroyedReindeers +
                " Rudolfs gefüttert " + "\n" + GameObject.Find("Ruler").GetComponent<SceneController>().m1TryOuts + " Versuche";
            GetComponent<Text>().color = new Color(0f, 1f, 0f, 1f);
		} else {
            GetComponent<Text>().text = "Hugh Mans win";
            GetComponent<Text>().color = new Color(1f, 0f, 0f, 1f);
		}
		yield return new WaitForSeconds (2);
		yield return StartCoroutine ("FadeText");
	}

	private IEnumerator FadeText() {
        // Alpha drops 0.01 per frame, so from full opacity this loops about 100 frames, ending
        // once alpha goes negative; blue is zeroed each step.
        while (GetComponent<Text>().color.a >= 0) {
            GetComponent<Text>().color = new Color(GetComponent<Text> ().color.r, GetComponent<Text> ().color.g, 0f, GetComponent<Text> ().color.a - 0.01f);
			yield return null;
		}
        GetComponent<Text>().text = string.Empty;
        GetComponent<Text>().color = new Color (1f, 1f, 1f, 1f);
	}

}
