using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps highscores and drives every scene change; scenes are loaded additively by build index and
/// the previous one is unloaded by index.
/// </summary>
public class SceneController : MonoBehaviour {

    //wird in R1 von Rudolph überschrieben, wenn er sie findet
    //wird in M1 von Minigame_TimeScript überschrieben, wenn sie stoppt

    private string finishTime;
    public float timeCount;


    public int reindeerCount; //Anzahl von gesammelten Rudolfs im Minigame selbst
    public string oldFinishTime; //neuster Highscore
    public float oldTimeCount; //letzte Zeit bei Highscore
    public int oldReindeerCount; //höchste Anzahl Rudolfs
    
    public int destroyedReindeers;//Anzahl der im Minigame gecrasht Rentiere

    public int m1TryOuts;//wievielte Versuch

    private IEnumerator reindeerHighscoreMessage;
    private IEnumerator timeHighscoreMessage;
    private bool fadingIn; //ein FadeToTransparent läuft gerade


    // list für alle Gameobjecte aus der Szeen 4, welche am Ende einer try out wird alle destroyt

    public List<GameObject> list = new List<GameObject>();


    //M1_SD
    //verwendet nach Minigame zum Highscore prüfen
    public void CheckStats()
    {
        Debug.Log("logo");

        GameObject.Find("Rudolfs").GetComponent<Text>().enabled = true; //Highscore Titel
        GameObject.Find("Zeit").GetComponent<Text>().enabled = true; 

        GameObject.Find("RudolfsCount").GetComponent<Text>().enabled = true; //Highscore Score
        GameObject.Find("ZeitCount").GetComponent<Text>().enabled = true;

        
        // Both coroutines are created on every call, but only those whose highscore was beaten are
        // started.
        reindeerHighscoreMessage = DisplayMessage("RudolfsHighscore", "Highscore!", Color.white);
        timeHighscoreMessage = DisplayMessage("ZeitHighscore", "Highscore!", Color.white);

        
        // A null oldFinishTime marks the first finished run; that run is stored as the highscore
        // without any message.
        if (oldFinishTime != null)//schon mindestens ein Versuch beendet
        {
            // oldTimeCount starts at 10000 from Start, so any real time below that counts as a new
            // best time.
            if (timeCount < oldTimeCount)//schlägt alten Zeithighscore
            {
                StartCoroutine(timeHighscoreMessage);
                oldTimeCount = timeCount;//SCore wird zum alten
                oldFinishTime = finishTime;//gleiche hier
            }
            if (reindeerCount > oldReindeerCount)//schlägt alten Rentierhighscore
            {
                StartCoroutine(reindeerHighscoreMessage);
                oldReindeerCount = reindeerCount;//setzt wie oben alten Highscore
            }

        }
        else//noch kein Ende
        {
            oldFinishTime = finishTime;

            oldTimeCount = timeCount;


            oldReindeerCount = reindeerCount;
        }

        // The labels show the highscores from the first finished run on.
        GameObject.Find("RudolfsCount").GetComponent<Text>().text = "" + oldReindeerCount;
        GameObject.Find("ZeitCount").GetComponent<Text>().text = "" + oldFinishTime;
    }//ende Highscore 

    //Message-Koroutine-----
    IEnumerator DisplayMessage(string g, string message, Color color)
    {
        GameObject.Find(g).GetComponent<Text>().text = message;
        GameObject.Find(g).GetComponent<Text>().color = color;
        yield return new WaitForSeconds(3f);
        yield return StartCoroutine("FadeText", g);
    }
    IEnumerator FadeText(string g)
    {
        // Alpha drops 0.01 per frame and the loop runs until alpha falls below zero, so a full
        // fade takes about 100 frames.
        while (GameObject.Find(g).GetComponent<Text>().color.a >= 0) //solange nicht transparent
        {
            GameObject.Find(g).GetComponent<Text>().color = new Color(1, 1, 1, GameObject.Find(g).GetComponent<Text>().color.a - 0.01f); //Textalpha wird gesenkt
            yield return null;
        }
        GameObject.Find(g).GetComponent<Text>().text = ("");
        // Alpha is reset so that the next highscore message shows at full opacity.
        GameObject.Find(g).GetComponent<Text>().color = new Color(1, 1, 1, 1); //alpha wieder auf 1
    }
    //Message-Koroutine-Ende-------------------



    /// <summary>
    /// /Load Scene screen
    /// </summary>
    private void Start()
    {
        // This value is used as the starting best time, so any faster run replaces it.
        oldTimeCount = 10000;
        StartCoroutine("LoadS");
        
    }

    /// <summary>
    /// Destroys every object registered in list. Entries already destroyed compare equal to null
    /// and are skipped.
    /// </summary>
    public void Apocalypse()
    {
 
        foreach(GameObject g in list)
        {
            if (g != null)
            {
                Destroy(g.gameObject);
            }

        }
    }



    public IEnumerator LoadS()//Syncro-Funktion 2
    {

        m1TryOuts = 1;
        yield return StartCoroutine(LoadSceneAndSetActive(1));
        GameObject.Find("ButtonStartText").GetComponent<Button>().interactable = true;
        GameObject.Find("ButtonCreditsText").GetComponent<Button>().interactable = true;
        GameObject.Find("ButtonExitText").GetComponent<Button>().interactable = true;
        Debug.Log("yo");

    }

    //neu laden nach Credits Screen
    //außen
    //wichtige funktion
    public IEnumerator ReLoadS()//Syncro-Funktion 2
    {
        // Scene 5 is the outro. Unloading it before loading scene 1 brings back the start screen,
        // and CheckStats then finds its highscore labels.
        yield return SceneManager.UnloadScene(5);
        yield return StartCoroutine(LoadSceneAndSetActive(1));
        GameObject.Find("ButtonStartText").GetComponent<Button>().interactable = true;
        GameObject.Find("ButtonCreditsText").GetComponent<Button>().interactable = true;
        GameObject.Find("ButtonExitText").GetComponent<Button>().interactable = true;
        CheckStats();

        // This resets per-game counters only; the highscores survive into the next game.
        m1TryOuts = 1;
        destroyedReindeers = 0;
    }


    //Starbutton wird gedrückt
    //wichtige funktion
    public IEnumerator LoadIntro()
    {
        yield return FadeToBlack();

        // The buttons may be absent after the fade, so lookup failures are swallowed.
        try
        {
            GameObject.Find("Button_Start").GetComponent<Button>().interactable = false;
            GameObject.Find("Button_Credits").GetComponent<Button>().interactable = false;
        }
        catch
        {}
      
        yield return SceneManager.UnloadScene(1);
        yield return StartCoroutine(LoadSceneAndSetActive(2)); 
    }


    //vom Intro weiter
    public IEnumerator LoadR1()
    {
        yield return FadeToBlack();
        yield return SceneManager.UnloadScene(2);
        yield return StartCoroutine(LoadSceneAndSetActive(3));
    }

    //vom R1 aus weiter
    public IEnumerator LoadM1()
    {
        yield return FadeToBlack();
        yield return SceneManager.UnloadScene(3);
        yield return StartCoroutine(LoadSceneAndSetActive(4));
    }

    //vom M1 aus weiter
    public IEnumerator LoadOutro()
    {
        // The outro reads reindeerCount, so the crash count is copied over before the minigame
        // scene is unloaded.
        reindeerCount = destroyedReindeers;
        yield return FadeToBlack();
        yield return SceneManager.UnloadScene(4);
        yield return StartCoroutine(LoadSceneAndSetActive(5));
    }




    //M1_Reload
    //wichtige
    public IEnumerator Reload()
    {
        
        // Waits for the end text to finish before counting the retry and rebuilding scene 4.
        yield return GameObject.Find("EndText").GetComponent<M1_TextController>().StartCoroutine("ShowEndText",false);
        m1TryOuts++;
        destroyedReindeers = 0;
        yield return FadeToBlack();
        yield return SceneManager.UnloadScene(4);
        yield return LoadSceneAndSetActive(4);

    }




    IEnumerator LoadSceneAndSetActive(int buildIndex)
    {
        // Registered objects are destroyed before the next scene loads, so leftovers from the last
        // try never overlap the new one.
        Apocalypse();

        yield return SceneManager.LoadSceneAsync(buildIndex, LoadSceneMode.Additive);
        // The scene becomes active only after the fade-in has finished.
        yield return FadeToTransparent();
        Scene scene = SceneManager.GetSceneByBuildIndex(buildIndex);
        SceneManager.SetActiveScene(scene);
    }



    IEnumerator FadeToBlack()
    {
        while (fadingIn) yield return null; //wartet, bis das Einblenden fertig ist
        // Runs until alpha exceeds 1, about 100 frames at 0.01 per frame.
        while (GameObject.Find("FadeImage").GetComponent<Image>().color.a <= 1) //solange nicht Schwarz
        {
            GameObject.Find("FadeImage").GetComponent<Image>().color = new Color(0, 0, 0, GameObject.Find("FadeImage").GetComponent<Image>().color.a + 0.01f); //ein halbtransparentes Schwarz wird über den Bildschirm gelegt
            yield return null;
        }
    }
    IEnumerator FadeToTransparent()
    {
        fadingIn = true;
        while (GameObject.Find("FadeImage").GetComponent<Image>().color.a >= 0) //solang nicht durchsichtig
        {
            GameObject.Find("FadeImage").GetComponent<Image>().color = new Color(0, 0, 0, GameObject.Find("FadeImage").GetComponent<Image>().color.a - 0.01f); // wird durchsichtiger gemacht
            yield return null;
        }
        fadingIn = false;
    }

    public void SetFinishTime(string s)
    {
        finishTime = s;
    }
    public string GetFinishTime()
    {
        return finishTime;
    }
    public void SetTimeCount(float f)
    {

        timeCount = f;
    }

}
