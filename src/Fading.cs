/*
 * Draws a full-screen texture in OnGUI whose alpha moves by fadeSpeed per second in the direction
 * set by BeginFade. A scene load starts a fade from opaque toward transparent.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
    public Texture2D fadeTexture;
    private bool fade = false;
    /// <summary>
    /// With 0.2, a full fade between 1 and 0 takes 5 seconds.
    /// </summary>
    public float fadeSpeed = 0.2f;

    /// <summary>
    /// Lower GUI.depth draws in front, so -1000 sits over other OnGUI content.
    /// </summary>
    public int drawDepth = -1000;

    private float alpha = 1f;
    private float fadeDir = -1f;

    void OnGUI()
    {
        if (fade)
        {
            //fade out, change from black to transparent - level was loaded
            alpha += fadeDir * fadeSpeed * Time.deltaTime;
            alpha = Mathf.Clamp01(alpha);

            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            GUI.depth = drawDepth;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
        }
    }

    /// <summary>
    /// Direction -1 lowers alpha and +1 raises it. The return value lets a caller time a wait.
    /// </summary>
    public float BeginFade(int direction)
    {
        fadeDir = direction;
        fade = true;

        //speed
        return (fadeSpeed);
    }

    void OnLevelWasLoaded()
    {	//-1 set fade in
        BeginFade(-1);
    }
}
