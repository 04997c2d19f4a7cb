using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Sets up screw positions and spawns, runs the timer and music, and shows hint messages one at a
/// time.
/// </summary>
public class R1_GlobalController : MonoBehaviour {

    public float timeStart;
    public float timeEnd;
    public float timeDuration;

    //Dies und das aus dem Timer
    string sec;
    string min;
    int centi;

	//Finale Zeit um diese an die nächste Szene o.A Controller zu übergeben
	float timeCountForSceneController;

	//Pausemenü
	public Transform menu;

	//Array mit 3D_Objekten, welche Schrauben aufnehmen
	public GameObject[] pickUpContainer;

    // Abstand der Schrauben in Objekthöhe
    private Vector3[] screwSpot = new Vector3[20];
    /// <summary>
    /// Offsets added to a base object's position; it needs at least 13 entries for Start.
    /// </summary>
    public Vector3[] screwSpotManual;

    /* Liste mit offenen Bedingungen, welche erst aufnehmen und dann ablegen, wenn erfüllt sind */
    public List<string> conditionList;
  
    /* Variablen für das Hinweissystem */
    private bool isDisplayingMessage;
	public string finishTime;

	/// <summary>
	/// Screw spots must be computed before the Spawn calls that read screwSpot.
	/// </summary>
	void Start ()
    {
        isDisplayingMessage = false;

        // Arrows
        CalcScrewSpots();

        //Platzierung einzelner Objektgruppen
        CalcScrewSpots("Ventilator", 4, 8);
        // Each hob plate gets one screw spot, indices 9 to 12.
        CalcScrewSpots("3D_Herdplatte_0", 9, 9);
        CalcScrewSpots("3D_Herdplatte_1", 10, 10);
        CalcScrewSpots("3D_Herdplatte_2", 11, 11);
        CalcScrewSpots("3D_Herdplatte_3", 12, 12);

        //Spawn aller Artefakte
        Spawn(pickUpContainer[0], "Regal_Mitte");
		Spawn(pickUpContainer[1], "Regal_Mitte");
        // Screws 2 to 5 go to spots 0 to 3 because of the -2 shift.
        Spawn("Fridge", 2, 5, -2);
		Spawn(pickUpContainer[7], "Regal_Mitte");
        // Screws 8 to 11 with shift -4 use spots 4 to 7, computed from the fan position.
        Spawn("Ventilator_Main", 8, 11, -4);

        //Speziell markierte Schrauben
        Spawn(pickUpContainer[13], "Ventilator", screwSpot[8]);
        Spawn(pickUpContainer[14], "3D_Herdplatte_0", screwSpot[9]);
        Spawn(pickUpContainer[15], "3D_Herdplatte_1", screwSpot[10]);
        Spawn(pickUpContainer[16], "3D_Herdplatte_2", screwSpot[11]);
        Spawn(pickUpContainer[17], "3D_Herdplatte_3", screwSpot[12]);

        //Erste Herdplattenschraube enablen, der Rest folgt im Loop
        GameObject.Find("3D_Herdplatte_0").GetComponent<R1_3D_ContainerScript>().container[0].GetComponent<R1_ScrewScript>().screwEnabled = true;

        // Start time kept to hundredths so elapsed time starts near zero.
        timeStart = Mathf.Round(Time.time * 100) / 100;

        StartCoroutine("Timer");

        StartCoroutine("PlayMusic");
    }

    /// <summary>
    /// Restarts the music four times, 150 seconds apart, then stops scheduling.
    /// </summary>
    IEnumerator PlayMusic()
    {
        yield return new WaitForSeconds(5);
        GameObject.Find("Music").GetComponent<R1_AudioScript>().Play();
        yield return new WaitForSeconds(150);
        GameObject.Find("Music").GetComponent<R1_AudioScript>().Play();
        yield return new WaitForSeconds(150);
        GameObject.Find("Music").GetComponent<R1_AudioScript>().Play();
        yield return new WaitForSeconds(150);
        GameObject.Find("Music").GetComponent<R1_AudioScript>().Play();
        yield return new WaitForSeconds(150);
    }

    IEnumerator Timer()
    {
        while (true)
        {
           // Time.time is a property of the Time class that always returns you the time in seconds. So, you need to decide what you want to show in the Text UI component.
            float time = Mathf.Round(Time.time * 10) / 10 - timeStart;



            timeCountForSceneController = time;
            // The Text UI component is asking for a string. You could store the time value in a variable with a string type

            //Zehntelsekunden
            centi = (int)((time - (int)time) * 10);
            // You may convert them with the methods of the classes like int -> ToString, or float -> ToString. After that, the Text UI component will show you the string.
            int second = (int)time % 60;
            // 75.3 gives 1 minute and 15 seconds, shown as 01:15:3.
            int minute = (int)time / 60;
            sec = "" + second;
            min = "" + minute;
            if (second < 10)
            {
                sec = "0" + second;
            }
            if (minute < 10)
            {
                min = "0" + minute;
            }
            GameObject.Find("TextTimer").GetComponent<Text>().text = min + ":" + sec + ":"  + centi;
            finishTime = min + ":" + sec + ":" + centi;
            yield return null;
        }
    }

	/// <summary>
	/// Hands the last shown time to the scene controller before the timer stops.
	/// </summary>
	public void StopTimer()
	{
		GameObject.Find ("Ruler").GetComponent<SceneController> ().SetFinishTime (finishTime);
		GameObject.Find("Ruler").GetComponent<SceneController>().SetTimeCount(timeCountForSceneController);
		StopCoroutine ("Timer");
	}

    ///<summary>
    ///Display a message
    ///</summary>
    public IEnumerator ShowMessage(string message)
    {
        // A call made while another message is shown ends at once and is dropped.
        if (!isDisplayingMessage)
        {
            isDisplayingMessage = true;
            yield return StartCoroutine("DisplayMessage", message);
            isDisplayingMessage = false;
        }
    }

    /// <summary>
    /// Second text is shown in smaller italics, then the normal style is restored.
    /// </summary>
    public IEnumerator ShowMessage(string message_0, string message_1, string style)
    {
        if (!isDisplayingMessage)
        {
            isDisplayingMessage = true;
            yield return StartCoroutine("DisplayMessage", message_0);
            GameObject.Find("HelpText").GetComponent<Text>().fontStyle = FontStyle.Italic;
            GameObject.Find("HelpText").GetComponent<Text>().fontSize = 15;
            yield return StartCoroutine("DisplayMessage", message_1);
            GameObject.Find("HelpText").GetComponent<Text>().fontStyle = FontStyle.Normal;
            GameObject.Find("HelpText").GetComponent<Text>().fontSize = 20;
            isDisplayingMessage = false;
        }
    }

    IEnumerator DisplayMessage(string message)
    {
        GameObject.Find("HelpText").GetComponent<Text>().text = message;
        yield return new WaitForSeconds(3);
        yield return StartCoroutine("FadeText");
    }


    IEnumerator FadeText() //Sehr langsam ausblenden
    {
        // At 0.01 per frame, full alpha takes about 100 frames to fade.
        while (GameObject.Find("HelpText").GetComponent<Text>().color.a >= 0)
        {
            GameObject.Find("HelpText").GetComponent<Text>().color = new Color(1, 1, 1, GameObject.Find("HelpText").GetComponent<Text>().color.a - 0.01f);
            yield return null;
        }
        GameObject.Find("HelpText").GetComponent<Text>().text = string.Empty;
        // Alpha is reset so the next message is visible.
        GameObject.Find("HelpText").GetComponent<Text>().color = new Color(1, 1, 1, 1);
    }

    private void Spawn(GameObject artefact, string containerName)
    {
        try {
            // A missing container or script is silently ignored.
            GameObject.Find(containerName).GetComponent<R1_3D_ContainerScript>().AddItem(artefact);
        } catch (Exception) {

           }
    }

    private void Spawn(GameObject artefact, string containerName, Vector3 position)
    {
        try
        {
            // Screws placed at a given spot start disabled.
            artefact.GetComponent<R1_ScrewScript>().screwEnabled = false;
            GameObject.Find(containerName).GetComponent<R1_3D_ContainerScript>().AddItem(artefact, position);
        }
        catch
        {
            Debug.Log("Der Spawncontainer ist an dieser Stelle leer");
        }
    }

    private void Spawn(string containerName, int start, int end, int positionShift)
    {
        // Both start and end are included.
        for(int i = start; i <= end; i++)
        {
            pickUpContainer[i].GetComponent<R1_ScrewScript>().screwEnabled = true;
            GameObject.Find(containerName).GetComponent<R1_3D_ContainerScript>().AddItem(pickUpContainer[i], screwSpot[i +positionShift]);
        }
    }

    private void CalcScrewSpots()
    {
        // Base positions for the first four spots come from Cube.010.
        Vector3 spotVectorBasic = GameObject.Find("Cube.010").transform.position;

        screwSpot[0] = spotVectorBasic + screwSpotManual[0];
        screwSpot[1] = spotVectorBasic + screwSpotManual[1];
        screwSpot[2] = spotVectorBasic + screwSpotManual[2];
        screwSpot[3] = spotVectorBasic + screwSpotManual[3];
    }

    private void CalcScrewSpots(string nameGameObject, int start, int end)
    {
        Vector3 spotVectorBasic = GameObject.Find(nameGameObject).transform.position;

        // Indices start to end, both included, must lie within screwSpot's 20 entries.
        for (int i = start; i <= end; i++)
        {
            screwSpot[i] = spotVectorBasic + screwSpotManual[i];
        }
    }
}
