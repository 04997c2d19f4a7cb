/*
 * A health pickup that drifts down at 25 units per second; when a living Player touches it, it
 * plays the pickup sound, adds 20 life points capped at 80, and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class M1_HealthItemController : MonoBehaviour
{
    // Start is called before the first frame update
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
    void OnTriggerEnter2D(Collider2D other)
    {
        // The dead check reads the touching object, but the points go to the object found by the
        // name Player. Example: 70 plus 20 gives 90, which is clamped to 80.
        if (other.gameObject.CompareTag("Player") && !other.gameObject.GetComponent<PlayerController>().dead)
        {
            GameObject.Find("DonnyPickUpLife").GetComponent<R1_AudioScript>().Play();
            GameObject.Find("Player").GetComponent<PlayerController>().lifePoints += 20;
            if (GameObject.Find("Player").GetComponent<PlayerController>().lifePoints > 80) {
                GameObject.Find("Player").GetComponent<PlayerController>().lifePoints = 80;
            }
            Destroy(gameObject);
        }
    }
}
