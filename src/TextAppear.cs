/*
 * Types one of two story pairs letter by letter, with random click sounds, once the movie has
 * started. intro selects which pair is used. In the intro, Escape skips once: typing stops,
 * PlayMovie is disabled, the mixer fades and room one loads.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Audio;

public class TextAppear : MonoBehaviour
{
    public bool loadScene;
    public bool start;
    public PlayMovie movie;
    /// <summary>
    /// Limits the Escape skip to a single time.
    /// </summary>
    private bool skipped;
    private AudioSource tippSource;
    private int randomIndex;
    private float randomPitch;
    public bool intro;

    public AudioMixer mixer;

    private string message;
    public Text textComp;
    public AudioClip typeSound1;
    public AudioClip typeSound2;
    public float letterPause = 0.2f;
    public float sentencePause = 0.2f;
    public float pitchRange = 0.3f;

    private string text_1 = "Juni 2017: Nicht schon wieder! Zum wiederholten Male wird die Erde von Außerirdischen bedroht: Die Hugh Mans haben unseren Heimatplaneten als potentielle ressourcenreiche Kolonie ausgemacht. Der intergalagktische Gesetzgeber verlangt jedoch das Unterschreiten eines gewissen Wertes in einem repräsentativen Intelligenztest der vorherrschenden Spezies, damit eine Unterwerfung zulässig ist.";
    private string text_2 = "Will Smith ist im Urlaub und Jodie Foster im Ruhestand, darum liegt es nun am zufällig ausgewählten Versuchskaninchen Donny Cage die Gefahr abzuwehren. Er wurde in ein Labor auf dem Mutterschiff, welches nach Verordnung 523 dem natürlichen Lebensraum der zu testenden Spezies angepasst werden muss, entführt und muss geschickt aus diesem entkommen um den Test zu bestehen.";


    string text_3 = " Donny konnte den Test erfolgreich bestehen und zudem die illegal eingeflogene Alienrentierstaffel überwältigen, welche das erfolgreiche Abschließen des Versuchs im Keim ersticken sollte. In der Folge dieses Scheiterns haben sich die Hugh Mans sang- und klanglos auf die Heimreise begeben.";
    string text_4 = "Nach Verordnung 832b ist die Erde nun für die nächsten 1000 Jahre vor weiteren Kolonialisierungsbestrebungen geschützt. Ein desertiertes Rentier, welches inkognito zum intergalaktischen Strafgerichtshof reiste, um über den geschehenen Betrugsversuch zu berichten, wurde leider von einem Weltaal gefressen.";

    void Start ()
    {
        tippSource = GetComponent<AudioSource>();
        skipped = false;
        message = textComp.text;
        textComp.text = string.Empty;
        // Resets the master volume to 0, undoing a fade left from an earlier scene.
        mixer.SetFloat("MasterParam", 0f);
    }

    void Update ()
    {
        // start: the text types once the movie has started
        if (!start && movie.GetMovieStarted())
        {
            start = true;
            StartCoroutine("TypeText");
        }
        // Only the intro can be skipped, and only once.
        if (intro &&  Input.GetKeyDown(KeyCode.Escape) && !skipped)
        {
            StartCoroutine("Break");
            skipped = true;
        }
    }

     public IEnumerator Break()
    {
        // Typing is stopped before FadeOff starts, so the new fade is not stopped as well. The
        // scene load runs on SceneController.
        StopAllCoroutines();
        movie.enabled = false; // the movie no longer loads the next scene
        StartCoroutine("FadeOff");
        yield return GameObject.Find("Ruler").GetComponent<SceneController>().StartCoroutine("LoadR1");
    }

    public IEnumerator FadeOff()
    {
        // Drops 0.5 per frame until below -80. From 0 this takes 161 frames.
        float volume;
        mixer.GetFloat("MasterParam", out volume);

        while (volume >= -80f)
        {
            volume -= 0.5f;
            mixer.SetFloat("MasterParam", volume);
            yield return null;
        }
    }

    public IEnumerator Text (string text)
    {
        // For example, with both pauses at 0.2, "Hello." takes 6 × 0.2 + 0.2 = 1.4 s. Each text
        // then holds for 2 s.
        textComp.text = string.Empty;
        foreach (var letter in text.ToCharArray())
        {
            textComp.text += letter;
            // Clicks play only when both clips and the AudioSource are present.
            if (typeSound1 && typeSound2 && tippSource)
                PlaySound();
            

            yield return new WaitForSeconds(letterPause);

            if (letter == '.')
            {
                yield return new WaitForSeconds(sentencePause);
            }
        }
        yield return new WaitForSeconds(2.0f);
    }

    public IEnumerator TypeText()
    {
        // The two branches are exclusive, and each text waits for the previous one to finish.
        if (!intro)
        {
            yield return StartCoroutine("Text", text_3);
            yield return StartCoroutine("Text", text_4);
        }

        if (intro)
        {
            yield return StartCoroutine("Text", text_1);
            yield return StartCoroutine("Text", text_2);
        }
    }
  
    void PlaySound()
    {
        // UnityEngine is written out because System is imported too. The integer Range excludes 2,
        // so the index is 0 or 1. Pitch is uniform in 1 ± pitchRange, which is 0.7 to 1.3 by
        // default.
        randomIndex = UnityEngine.Random.Range(0, 2);
        randomPitch = UnityEngine.Random.Range(1f - pitchRange, 1f + pitchRange);
        tippSource.pitch = randomPitch;

        if (randomIndex == 0)
            tippSource.clip = typeSound1;
        else
            tippSource.clip = typeSound2;

        tippSource.Play();
    }

}
