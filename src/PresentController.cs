/*
 * A present that falls at 25 units per second and destroys itself, checked every frame, once its
 * lifePoints reach zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PresentController : MonoBehaviour
{
    public int lifePoints;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Move");
    }
    IEnumerator Move() {
        while (true) {
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, -5000), 25 * Time.deltaTime);
            yield return null;
        }
    }
    void Update() {
        CheckLifePoints();
    }
    void CheckLifePoints() {
        if (lifePoints <= 0) {
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D other) {
        // Only objects tagged BluePresent react: each player bolt is destroyed and costs 10
        // points, and any touching object tagged Present is destroyed.
        if (CompareTag("BluePresent") && other.gameObject.CompareTag("BoltPlayer")) {
            Destroy(other.gameObject);
            lifePoints -= 10;
        }
        if (CompareTag("BluePresent") && other.CompareTag("Present")) {
            Destroy(other.gameObject);
        }
    }
}
