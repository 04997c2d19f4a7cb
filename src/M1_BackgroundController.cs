/*
 * Scrolls two background sprites downward in a loop and, once SetChange(true) has been called,
 * runs a single transition: three backstein objects slide down, the backgrounds are swapped for
 * slower overlays and two black sprites, and Sunrise then tints the black sprites through a chain
 * of colors while TurnOffStars fades two overlay objects. Every scrolling object uses the same
 * MoveBackground coroutine, which lowers it 150 units below its start and snaps it back. The
 * enumerators are built once in Start and kept in fields so that Transition stops and starts those
 * exact instances. The isChanged flag lets the transition start only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class M1_BackgroundController : MonoBehaviour
{
    IEnumerator ie;

    /// <summary>
    /// Built once in Start; StopCoroutine and StartCoroutine in Transition must receive these same
    /// enumerator instances to affect the running loops.
    /// </summary>
    IEnumerator moveBackground_0;
    IEnumerator moveBackground_1;
    IEnumerator moveBlackSprite_0;
    IEnumerator moveBlackSprite_1;
    IEnumerator moveOverlay_0;
    IEnumerator moveOverlay_1;

    /// <summary>
    /// change is set from outside through SetChange; isChanged turns true the first time any
    /// MoveBackground wrap sees change set, so only that one wrap starts Transition.
    /// </summary>
    bool change;
    bool isChanged;
    public GameObject blackSprite_0;
    public GameObject blackSprite_1;
    public GameObject[] background;
    public GameObject[] overlay;
    public GameObject[] backstein;
    /// <summary>
    /// Progress from 0 to 1 of the current Sunrise color stage; reset to 0 before each stage.
    /// </summary>
    public float col;
    bool inSpace;

    // Start is called before the first frame update
    void Start()
    {
        inSpace = false;
        isChanged = false;
        // Backgrounds and black sprites scroll at 70 units per second, overlays at 5, so a full
        // 150-unit cycle takes about 2.1 seconds for the first and 30 seconds for the overlays.
        moveBackground_0 = MoveBackground(background[0], 70f);
        moveBackground_1 = MoveBackground(background[1], 70f);
        moveBlackSprite_0 = MoveBackground(blackSprite_0, 70f);
        moveBlackSprite_1 = MoveBackground(blackSprite_1, 70f);
        moveOverlay_0 = MoveBackground(overlay[0], 5f);
        moveOverlay_1 = MoveBackground(overlay[1], 5f);
        // Only the two background loops run at first; the overlay and black sprite loops wait for
        // Transition.
        StartCoroutine(moveBackground_0);
        StartCoroutine(moveBackground_1);
    }


    /// <summary>
    /// Records the start y, then each frame moves the object down by subtraction times deltaTime
    /// with x pinned at 50 until it is more than 150 below the start, and then snaps it back to the
    /// start. The wrap is also the only place a pending transition is picked up.
    /// </summary>
    IEnumerator MoveBackground(GameObject x, float subtraction) {
        float origin = x.transform.position.y;
        while (true) {
            if (x.transform.position.y >= origin - 150f) {
                x.transform.position = new Vector2(50, x.transform.position.y - (subtraction * Time.deltaTime));
            }
            else {if (change && !isChanged) {
                    StartCoroutine("Transition");
                    isChanged = true;
                }
                x.transform.position = new Vector2(50f, origin);
            }
            yield return null;
        }
    }
    /// <summary>
    /// Setting true arms the transition for the next wrap; setting false before that wrap keeps it
    /// from starting, and after it has run isChanged blocks any repeat.
    /// </summary>
    public void SetChange(bool arg) {
        change = arg;
    }
    /// <summary>
    /// Lowers the three backstein objects at 70 units per second until the third one passes y -75.
    /// In the frame the first one passes y 0, it swaps the scrolling backgrounds for the overlays and
    /// black sprites.
    /// </summary>
    IEnumerator Transition() {
        // All three backstein objects drop by the same amount each frame; the loop ends once the
        // third one is below -75.
        while (backstein[2].transform.position.y >= -75f) {
            backstein[0].transform.position = new Vector2(50, backstein[0].transform.position.y - (Time.deltaTime * 70));
            backstein[1].transform.position = new Vector2(50, backstein[1].transform.position.y - (Time.deltaTime * 70));
            backstein[2].transform.position = new Vector2(50, backstein[2].transform.position.y - (Time.deltaTime * 70));
            // The position after moving is at or below 0 while the position before moving, rebuilt
            // by adding back the same step, was above 0. Example: step 1.4, y goes from 0.9 to
            // -0.5, so -0.5 <= 0 and 0.9 > 0, and the swap runs in that frame only.
            if (backstein[0].transform.position.y <= 0 && backstein[0].transform.position.y + Time.deltaTime * 70 > 0) {
                StopCoroutine(moveBackground_0);
                StopCoroutine(moveBackground_1);
                background[0].GetComponent<SpriteRenderer>().enabled = false;
                background[1].GetComponent<SpriteRenderer>().enabled = false;
                overlay[0].GetComponent<SpriteRenderer>().enabled = true;
                overlay[1].GetComponent<SpriteRenderer>().enabled = true;
                StartCoroutine(moveOverlay_0);
                StartCoroutine(moveOverlay_1);
                blackSprite_0.GetComponent<SpriteRenderer>().enabled = true;
                blackSprite_1.GetComponent<SpriteRenderer>().enabled = true;
            }
            yield return null;
        }
        // The black sprites become visible during the slide but only begin scrolling after it
        // ends.
        StartCoroutine(moveBlackSprite_0);
        StartCoroutine(moveBlackSprite_1);
        StartCoroutine("Sunrise");
    }
    /// <summary>
    /// Runs five stages, each lerping the first black sprite's color between two fixed colors as
    /// col climbs past 1. The first two stages step col by 0.001 per frame, about 1000 frames each,
    /// and the last three by 0.002, about 500 frames each, so the duration depends on frame rate
    /// rather than seconds.
    /// </summary>
    IEnumerator Sunrise() {
        while (col <= 1) {blackSprite_0.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(0, 0, 0), new Color(0, 0, 0.19607843f), col);
            // Copying the first sprite's color keeps both black sprites in the same tint.
            blackSprite_1.GetComponent<SpriteRenderer>().color = blackSprite_0.GetComponent<SpriteRenderer>().color;
            col += 0.001f;
            yield return null;
        }
        col = 0f;
        while (col <= 1) {
            blackSprite_0.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(0, 0, 0.19607843f), new Color(0.19607843f, 0, 0.27450982f), col);
            blackSprite_1.GetComponent<SpriteRenderer>().color = blackSprite_0.GetComponent<SpriteRenderer>().color;
            col += 0.001f;
            yield return null;
        }
        col = 0f;
        // Started at the beginning of the third stage, so the overlay fade runs alongside the
        // remaining color stages.
        StartCoroutine("TurnOffStars");
        while (col <= 1) {
            blackSprite_0.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(0.19607843f, 0, 0.27450982f), new Color(0.39215687f, 0.15686275f, 0.078431375f), col);
            blackSprite_1.GetComponent<SpriteRenderer>().color = blackSprite_0.GetComponent<SpriteRenderer>().color;
            col += 0.002f;
            yield return null;
        }
        col = 0f;
        while (col <= 1) {
            blackSprite_0.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(0.39215687f, 0.15686275f, 0.078431375f), new Color(0.23529412f, 0.23529412f, 0.15686275f), col);
            blackSprite_1.GetComponent<SpriteRenderer>().color = blackSprite_0.GetComponent<SpriteRenderer>().color;
            col += 0.002f;
            yield return null;
        }
        col = 0f;
        while (col <= 1) {
            blackSprite_0.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(0.23529412f, 0.23529412f, 0.15686275f), new Color(0.23529412f, 0.23529412f, 0.78431374f), col);
            blackSprite_1.GetComponent<SpriteRenderer>().color = blackSprite_0.GetComponent<SpriteRenderer>().color;
            col += 0.002f;
            yield return null;
        }
    }
    IEnumerator TurnOffStars() {
        // Lowers the alpha of the objects named Background_0_Overlay and Background_1_Overlay by
        // 0.001 per frame with their color forced to white; only the first one's alpha ends the
        // loop, once it drops below zero, roughly 1000 frames from full alpha.
        while (GameObject.Find("Background_0_Overlay").GetComponent<SpriteRenderer>().color.a >= 0) {
            GameObject.Find("Background_0_Overlay").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, GameObject.Find("Background_0_Overlay").GetComponent<SpriteRenderer>().color.a - 0.001f);
            GameObject.Find("Background_1_Overlay").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, GameObject.Find("Background_1_Overlay").GetComponent<SpriteRenderer>().color.a - 0.001f);
            yield return null;
        }
    }
}
