/*
 * Moves the object straight down at 25 units per second each frame, keeping its x, by steering
 * toward a far point at y -5000.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SantaBoltController : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("Move");
    }
    IEnumerator Move()
    {
        while (true)
        {
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, -5000), 25 * Time.deltaTime);
            yield return null;
        }
    }
}
