/*
 * Plays a MovieTexture with its audio and counts duration down. At zero it starts, once, either
 * the reload of the start scene or the room one load, depending on outro. TextAppear polls
 * GetMovieStarted to begin typing and disables this component to stop the automatic load.
 */
using UnityEngine;
using System.Collections;

public class PlayMovie : MonoBehaviour {
	public MovieTexture movie;
	public AudioSource soAudio;

    public float duration = 21f;
    public TextAppear text;

    /// <summary>
    /// Makes StartMovie run only once, on the first Update.
    /// </summary>
    private bool movieToStart = true;
    private bool movieStarted;
	/// <summary>
	/// Keeps the load from starting on every frame after duration reaches zero.
	/// </summary>
	private bool loading;

	public bool outro;

    void Start ()
    {
        movieStarted = false;
        loading = false;

    }

    // The movie starts in the first frame; then duration counts down and the next scene loads, once
    void Update ()
    {
        if (movieToStart)
            StartMovie();
        duration -= Time.deltaTime;
        if (duration <= 0 && !loading)
        {
            loading = true;
            text.enabled = false; // Escape no longer skips
            StartCoroutine(outro ? ReLoadStart() : LoadRoomOne());
        }
    }

    public void StartMovie()
    {
        movie.Play();
        movieStarted = true;
        soAudio.Play();
        movieToStart = false;
    }

    public IEnumerator ReLoadStart()
    {
        // Starts TextAppear's mixer fade and waits on SceneController's coroutine.
        text.GetComponent<TextAppear>().StartCoroutine("FadeOff");
        yield return GameObject.Find("Ruler").GetComponent<SceneController>().StartCoroutine("ReLoadS");
    }

    public IEnumerator LoadRoomOne()
    {
        text.GetComponent<TextAppear>().StartCoroutine("FadeOff");
        yield return GameObject.Find("Ruler").GetComponent<SceneController>().StartCoroutine("LoadR1");
    }

    public bool GetMovieStarted()
    {
        return movieStarted;
    }
}
