/*
 * Runs a timed level script. Protocol shows three instructions, starts the music and then a series
 * of item spawners for fixed stretches of time, and then launches the boss logic and a countdown.
 * Each spawner is a coroutine that drops items into random columns out of ten at y 160, on frames
 * whose number is a multiple of its interval. The spawner iterators are created once so that
 * Protocol and EnemyControl can stop those same instances. EnemyControl keeps respawning the first
 * boss while the countdown runs and switches to the second once it ends. After both, End shows the
 * end text, fades the mixer and loads the outro.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour {

    //Santas
    public GameObject santa;
    public GameObject rentier;
    public GameObject socke;
    public GameObject fragilePresent;
    public GameObject healthItem;
    public GameObject comet;

    //Presents
    public Sprite[] presentSprite;
    /// <summary>
    /// Random.value lies in [0,1] inclusive, so x ranges from 0 to Length, and a result of 5 is
    /// replaced by 4. For example, with five sprites a value of 0.5 gives index 2.
    /// </summary>
    public Sprite RandomSprite()
    {
        int x = (int)(Random.value * presentSprite.Length);
        if (x == 5)
        {
            x = 4;
        }
        return presentSprite[x];
    }
    /// <summary>
    /// The boss instance that is alive now. Unity reports a destroyed object as null, and
    /// EnemyControl reads that as the cue for the next step.
    /// </summary>
    private GameObject enemy = null;
    private GameObject enemy_0 = null;
    private GameObject enemy_1 = null;
    private GameObject enemy_2 = null;

    //Santas
    private IEnumerator socke_50_2;
    private IEnumerator socke_50_3;
    private IEnumerator fragile_100_4;
    private IEnumerator fragile_100_2;
    private IEnumerator socke_100_2;
    private IEnumerator comet_100_3;
    private IEnumerator healthCoroutine;
    private IEnumerator fragile_100_3;
    
    //management
    private bool[] condition = new bool[10];

    /// <summary>
    /// Guards End so that it starts only once, even though EnemyControl reaches the empty-list
    /// branch on every later frame.
    /// </summary>
    private bool loadingOutro;

    /// <summary>
    /// Set by EnemyControlTimer when the countdown finishes. From then on EnemyControl removes
    /// bosses from the list instead of respawning them.
    /// </summary>
    private bool santaIsComing;
    /// <summary>
    /// Seconds left on the countdown. It stays 0 until DisplayTimer runs, so IncreaseTime does
    /// nothing before the countdown begins.
    /// </summary>
    private float time;
    private float timeStart;
    /// <summary>
    /// Countdown length in seconds. DisplayTimer reads it every frame, so IncreaseTime can extend a
    /// countdown that is already running.
    /// </summary>
    private float seconds;
    public AudioMixer mixer;

    /// <summary>
    /// Boss queue: rentier first, then santa. EnemyControl always spawns index 0 and removes
    /// entries from the front.
    /// </summary>
    List<GameObject> enemyList = new List<GameObject>();
    /// <summary>
    /// Seconds to wait before respawning the first boss. Only index 0 is read.
    /// </summary>
    List<int> timeList = new List<int>();

    /// <summary>
    /// Protocol runs until its first WaitForSeconds, so the flag and mixer settings below are in
    /// place before it does anything further. Setting MasterParam to 0 undoes a lowered volume left
    /// by an earlier FadeOff.
    /// </summary>
    private void Start()
    {
        Cursor.visible = true;
        StartCoroutine("Protocol");
        loadingOutro = false;
        santaIsComing = false;
        seconds = 40f;
        mixer.SetFloat("MasterParam", 0f);
        GameObject.Find("SantaText").GetComponent<Text>().enabled = false;
        GameObject.Find("SantaTextCounter").GetComponent<Text>().enabled = false;
    }

    public IEnumerator Protocol()
    {
        //managementlogik
        socke_50_2 = SpawnLinesOfItem(socke, 50, 2);
        socke_50_3 = SpawnLinesOfItem(socke, 50, 3);
        fragile_100_4 = SpawnLinesOfItem(fragilePresent, 100, 4, true);
        healthCoroutine = SpawnLinesOfItem(healthItem, 1200, 1);

        comet_100_3 = SpawnLinesOfItem(comet, 100, 3);
        fragile_100_2 = SpawnLinesOfItem(fragilePresent, 100, 2, true);
        socke_100_2 = SpawnLinesOfItem(socke, 100, 2);

        fragile_100_3 = SpawnLinesOfItem(fragilePresent, 100, 3, true);

        timeList.Add(2 );
        timeList.Add(2 );

        enemyList.Add(rentier);
        enemyList.Add(santa);


        //Instruktionen
        enemy = null;
        IEnumerator m0 = DisplayMessage("Drücken Sie f zum Feuern und die Pfeiltasten zum navigieren", Color.white);
        IEnumerator m1 = DisplayMessage("Je gefüttertem Gegner verzögert sich die Ankunft des Endgegners um 5 Sekunden", Color.white);
        IEnumerator m2 = DisplayMessage("Holen Sie den Highscore!", Color.white);

        // Each message holds for 3 s and then fades over about 100 frames; yield return makes the
        // three run one after another.
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(m0);
        yield return StartCoroutine(m1);
        yield return StartCoroutine(m2);
        StartCoroutine("Music");
        StartCoroutine(healthCoroutine);
        StartCoroutine(socke_50_2);
        // After the instructions: 10 s of two-column socks, 15 s of three-column socks, a 3 s gap,
        // one full row of fragile presents, and then four-column fragile presents.
        yield return new WaitForSeconds(10f);
        StopCoroutine(socke_50_2);
        StartCoroutine(socke_50_3);
        yield return new WaitForSeconds(15f);
        StopCoroutine(socke_50_3);
        yield return new WaitForSeconds(3f);
        spawnLine(fragilePresent);
        yield return new WaitForSeconds(1f);

        StartCoroutine(fragile_100_4);
        yield return new WaitForSeconds(20f);
        // The bosses and the countdown start 20 s into the four-column phase. Protocol then goes
        // on switching spawners in parallel with them.
        StartCoroutine("EnemyControl");
        StartCoroutine("EnemyControlTimer");
        yield return new WaitForSeconds(20f);
        StopCoroutine(fragile_100_4);

        StartCoroutine(fragile_100_2);
        StartCoroutine(socke_100_2);

        yield return new WaitForSeconds(20f);

        StopCoroutine(fragile_100_2);

        StartCoroutine(fragile_100_3);
        
    }
    private IEnumerator Music()
    {
        //fading and starting music
        int musicLenght = 144;

        GameObject.Find("Music").GetComponent<R1_AudioScript>().Play();

        GameObject.Find("Music").GetComponent<R1_AudioScript>().Play();
        GameObject.Find("Music").GetComponent<R1_AudioScript>().Play();

        yield return new WaitForSeconds(musicLenght+15);
    }

    /// <summary>
    /// Sets the shared EndText and returns only after FadeText has finished and reset it, so
    /// chained calls never overlap.
    /// </summary>
    private IEnumerator DisplayMessage(string message, Color color)
    {
        GameObject.Find("EndText").GetComponent<Text>().text = message;
        GameObject.Find("EndText").GetComponent<Text>().color = color;
        yield return new WaitForSeconds(3f);
        yield return StartCoroutine("FadeText");
        
    }

    /// <summary>
    /// Each frame lowers alpha by 0.01 and forces the colour to white, so from alpha 1 the fade
    /// takes about 100 frames. Afterwards the text is cleared and alpha is restored to 1 for the
    /// next message.
    /// </summary>
    private IEnumerator FadeText()
    {
        while (GameObject.Find("EndText").GetComponent<Text>().color.a >= 0f)
        {
            GameObject.Find("EndText").GetComponent<Text>().color = new Color(1, 1, 1, GameObject.Find("EndText").GetComponent<Text>().color.a - 0.01f);
            yield return null;
        }

        GameObject.Find("EndText").GetComponent<Text>().text = string.Empty;
        GameObject.Find("EndText").GetComponent<Text>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Waits for the whole countdown to finish before setting santaIsComing.
    /// </summary>
    private IEnumerator EnemyControlTimer()
    {
        timeStart = Time.time;
        yield return StartCoroutine("DisplayTimer");
        santaIsComing = true;
    }

    /// <summary>
    /// The loop ends once time drops below 0.
    /// </summary>
    private IEnumerator DisplayTimer()
    {
        time = seconds;
        while (time >= 0f)
        {
            // Now is rounded to a tenth of a second. With seconds 40 and 12.3 s elapsed, time is
            // 27.7 and the counter shows 27.
            time = seconds - ((Mathf.Round(Time.time * 10f) / 10f) - timeStart);
            GameObject.Find("SantaTextCounter").GetComponent<Text>().text = string.Empty + (int)time;
            // The labels are hidden during the last second, when the integer part reaches 0,
            // before the loop ends.
            if ((int)time == 0)
            {
                GameObject.Find("SantaText").GetComponent<Text>().enabled = false;
                GameObject.Find("SantaTextCounter").GetComponent<Text>().enabled = false;
            }
                
            yield return null;
        }
    }
    /// <summary>
    /// Runs the bosses. With the countdown still running, it respawns enemyList[0] 2 s after each
    /// one disappears. When the countdown ends, the next disappearance removes the first boss from
    /// the list. On the following frame the single remaining boss is spawned after a 10 s pause,
    /// and it is removed from the list right after spawning, which leaves the list empty while it
    /// is alive. When it disappears, the empty-list branch starts the ending.
    /// </summary>
    private IEnumerator EnemyControl()
    {
        GameObject.Find("SantaText").GetComponent<Text>().enabled = true;
        GameObject.Find("SantaTextCounter").GetComponent<Text>().enabled = true;
        while (true)
        {
            // Idles while the game is paused.
            while (Time.timeScale == 0f)
            {
                yield return null;
            }

            //die Wellenkontrollogik
            if (enemy == null)
            {
                
                // Second boss phase: the background changes, the mid spawners stop and comets
                // start before the spawn.
                if (enemyList.Count == 1)
                {
                    GameObject.Find("Areas").GetComponent<M1_BackgroundController>().SetChange(true);

                    StopCoroutine(fragile_100_2);
                    StopCoroutine(socke_100_2);

                    StartCoroutine(comet_100_3);
                    yield return new WaitForSeconds(10f);
                    enemy = Instantiate(enemyList[0], new Vector2(50, 190), Quaternion.Euler(0, 0, 0));
                } else if (enemyList.Count == 0)
                {
                    GameObject.Find("Player").GetComponent<PlayerController>().SetUnbreakable(true);
                    StopCoroutine(fragile_100_4);
                    StopCoroutine(comet_100_3);
                    StopCoroutine(fragile_100_3);

                    if (!loadingOutro)
                    {
                        GameObject.Find("Areas").GetComponent<R1_AudioScript>().Fade();
                        StartCoroutine(End());
                        loadingOutro = true;                        
                    }
                }

                // The first boss can be spawned here because the list is only shortened after
                // santaIsComing turns true.
                if (!santaIsComing)
                {
                    yield return new WaitForSeconds(timeList[0]);
                    enemy = Instantiate(enemyList[0], new Vector2(50, 190), Quaternion.Euler(0, 0, 0));
                } else if (enemyList.Count > 0)
                {
                    enemyList.RemoveAt(0);
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Waits for ShowEndText on M1_TextController to finish, then starts the audio fade and the
    /// outro load together.
    /// </summary>
    private IEnumerator End()
    {
        yield return new WaitForSeconds(3f);
        yield return GameObject.Find("EndText").GetComponent<M1_TextController>().StartCoroutine("ShowEndText", true);

        StartCoroutine("FadeOff");
        GameObject.Find("Ruler").GetComponent<SceneController>().StartCoroutine("LoadOutro");
    }

    /// <summary>
    /// Lowers MasterParam by 0.5 each frame until it is below -80. From 0 this takes 161 frames.
    /// </summary>
    public IEnumerator FadeOff()
    {
        float volume;
        mixer.GetFloat("MasterParam", out volume);

        while (volume >= -80f)
        {
            volume -= 0.5f;
            mixer.SetFloat("MasterParam", volume);
            yield return null;
        }
    }

    /// <summary>
    /// Spawns every numberOfFrames frames. For example, 50 means frames 50, 100 and so on, and the
    /// health item's 1200 is far rarer. Time.frameCount keeps counting during a pause, so the phase
    /// is not held.
    /// </summary>
    private IEnumerator SpawnLinesOfItem(GameObject item, int numberOfFrames, int numberOfSpawnPoints)
    {
        while (true)
        {
            while (Time.timeScale == 0f)
            {
                yield return null;
            }
            if (Time.frameCount % numberOfFrames == 0)
            {
                Vector2[] v = RandomSpawnPoints(numberOfSpawnPoints);
                Spawn(v, item);
            }
            yield return null;
        }
    }

    /// <summary>
    /// The bool's value is not read. Passing one selects this overload, whose Spawn gives each item
    /// a random sprite.
    /// </summary>
    private IEnumerator SpawnLinesOfItem(GameObject item, int numberOfFrames, int numberOfSpawnPoints, bool x)
    {
        while (true)
        {
            while (Time.timeScale == 0f)
            {
                yield return null;
            }
            if (Time.frameCount % numberOfFrames == 0)
            {
                Vector2[] v = RandomSpawnPoints(numberOfSpawnPoints);
                Spawn(v, item, true);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Fills all ten columns, at x = 5, 15 … 95 and y 160, with fragile presents.
    /// </summary>
    private void spawnLine(GameObject item)
    {
        for (int i = 0; i < 10; i++)
        {
            Instantiate(fragilePresent, new Vector2(i * 10 + 5, 160), Quaternion.Euler(0, 0, 0));
        }
    }

    private void printV(Vector2[] var)
    {
        foreach (Vector2 x in var)
        {
            Debug.Log("x: " + x.x + " y:" + x.y);
        }
    }

    private void Spawn(Vector2[] spawnPointArray, GameObject item)
    {
        for (int i = 0; i < spawnPointArray.Length; i++)
        {
            // An x of 0 marks an empty slot, because filled slots always have x of at least 5.
            if (spawnPointArray[i].x != 0)
            {
                Instantiate(item, spawnPointArray[i], Quaternion.Euler(0, 0, 0));
            }
        }
    }

    private void Spawn(Vector2[] spawnPointArray, GameObject item, bool y)
    {
        for (int i = 0; i < spawnPointArray.Length; i++)
        {
            if (spawnPointArray[i].x != 0)
            {
                // The sprite is set on the prefab just before cloning, so each copy gets its own
                // random sprite. The prefab keeps the last sprite set.
                item.GetComponent<SpriteRenderer>().sprite = RandomSprite();
                Instantiate(item, spawnPointArray[i], Quaternion.Euler(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// Picks 0 to quant distinct columns out of ten. For example, quant 3 and value 0.6 give
    /// RoundToInt(1.8) = 2 items. Each fill call needs at least one empty slot, so quant must not
    /// exceed 10.
    /// </summary>
    private Vector2[] RandomSpawnPoints(int quant)
    {
        int number = RandomBetweenZeroAnd(quant);
        Vector2[] spawnPointArray = new Vector2[10];

        for (int i = 0; i < number; i++)
        {
            spawnPointArray = fill(spawnPointArray);
        }

        return spawnPointArray;
    }

    private Vector2[] fill(Vector2[] spawnPointArray)
    {
        int number = RandomBetweenZeroAnd(9);
        // Redraws until it hits an empty column, which keeps the columns distinct.
        while (spawnPointArray[number].x != 0)
        {
            number = RandomBetweenZeroAnd(9);
        }
        spawnPointArray[number] = new Vector2(number * 10 + 5, 160);
        return spawnPointArray;
    }

    /// <summary>
    /// Returns 0 to x inclusive. Because of rounding, 0 and x each get only half the probability of
    /// the values in between.
    /// </summary>
    private int RandomBetweenZeroAnd(int x)
    {
        return (Mathf.RoundToInt(Random.value * x));
    }

    /// <summary>
    /// Adds 5 s only while the countdown is above zero. Before the countdown starts, or after it
    /// ends, the call has no effect.
    /// </summary>
    public void IncreaseTime()
    {
        if (time > 0f)
        {
            seconds += 5f;
        }
    }

    public bool GetSanta()
    {
        return santaIsComing;
    }
}
