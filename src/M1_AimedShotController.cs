/*
 * Flies a shot from its spawn point toward where the player stood when the shot was created, at
 * speed units per second, and on past that spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class M1_AimedShotController : MonoBehaviour {
	public float speed;
	Vector2 playerPosition;
	Vector2 thisOrigin;
    private void Awake() {
		playerPosition = GameObject.Find("Player").transform.position;
		thisOrigin = transform.position;
		StartCoroutine("Move");
	}
	IEnumerator Move() {
        while (true) {
			// The target is the player position pushed out by ten times the origin-to-player
			// offset, so the shot overshoots instead of stopping. Example: origin (0,0) and player
			// (10,0) give target (110,0).
			transform.position = Vector2.MoveTowards(transform.position, playerPosition + (playerPosition - thisOrigin)*10, speed * Time.deltaTime);
			yield return null;
		}
	}
}
