/*
 * Abstract base for enemies: Start sets layer 9, fills positionList with random waypoints and
 * starts the subclass's Protocol coroutine. MoveTo, ComplexMovement, Rotate and Operate are
 * helpers for Protocol; Operate checks life points and fires aimed shots every deltaFire seconds.
 * Player bolts cost 10 life points and start the HurtIE flash, and at zero or less CheckLifePoints
 * starts DIE, which fades the sprite and destroys the object. Coroutines are started by name
 * strings, so renaming a coroutine method breaks those calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class M1_FiendController : MonoBehaviour {
    public Transform[] boltSpawnPosition;
    /// <summary>
    /// Attack reads rotations from this array by the same index as boltSpawnPosition, so it needs
    /// at least as many entries.
    /// </summary>
    protected Transform[] spawnArray;
    public int lifePoints;
    public float speed;
    public float deltaFire = 2f;
    /// <summary>
    /// Absolute time of the next allowed shot; each shot adds deltaFire to it, so firing keeps a
    /// fixed cadence instead of drifting with frame timing.
    /// </summary>
    protected float timeToFire;
    protected List<Vector2> positionList = new List<Vector2>();
    protected bool defeated;
    public GameObject shot;
    public Sprite hurtSprite;
    public Sprite normalSprite;
    public bool dieIsRunning;
    public Vector2[] positions;
    /// <summary>
    /// InitializeRandomPositions adds one more point than this value, because its loop bound is
    /// inclusive.
    /// </summary>
    public int randomPositionListSize;
    protected bool dying;

    public void Start() {
        gameObject.layer = 9;
        dying = false;
        InitializeRandomPositions(randomPositionListSize);
        // Started by name so that the subclass's override of the abstract Protocol runs.
        StartCoroutine("Protocol");
        dieIsRunning = false;
    }
    /// <summary>
    /// Walks positionList from index a to b in order, waiting for each MoveTo to finish before
    /// starting the next. Only b is clamped: with 5 entries, a = 1 and b = 9, b becomes 4 and
    /// indices 1 to 4 are visited; with an empty list b becomes -1 and nothing runs.
    /// </summary>
    protected IEnumerator ComplexMovement(List<Vector2> positionList, int a, int b) {
        if (positionList.Count <= b) {
            b = positionList.Count - 1;
        }
        for (int i = a; i <= b; i++) {
            yield return StartCoroutine("MoveTo", positionList[i]);
        }
    }
    /// <summary>
    /// Turns the object 1 degree per frame about its own position until the z angle, rounded to
    /// three decimals, passes 358, then snaps it to 0 and ends; from 0 that takes about 359 frames.
    /// The rounding makes a value such as 358.0001 count as 358.
    /// </summary>
    protected IEnumerator Rotate() {
        while (true) {
            if (System.Math.Round(transform.rotation.eulerAngles.z, 3) <= 358) {
                transform.RotateAround(transform.position, new Vector3(0f, 0f, 1f), 1);
            } else {
                transform.rotation = Quaternion.Euler(0, 0, 0);
                yield break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Moves at speed units per second and ends once CheckIfArrived reports a match; with speed 0
    /// it never ends.
    /// </summary>
    protected IEnumerator MoveTo(Vector2 targetPosition) {
        while (true) {
            if (!CheckIfArrived(targetPosition)) {
                transform.position = Vector2.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
            }
            else {
                yield break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Compares rounded coordinates, so arrival means within about half a unit on each axis.
    /// Example: position (49.6, 100.4) against target (50, 100) counts as arrived.
    /// </summary>
    protected bool CheckIfArrived(Vector2 target) {
        if (Mathf.Round(transform.position.x) == Mathf.Round(target.x)) {
            if (Mathf.Round(transform.position.y) == Mathf.Round(target.y)) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Appends only entries whose x and y are both strictly positive; a point with a zero or
    /// negative coordinate is dropped.
    /// </summary>
    protected void InitializePositions() {
        foreach (Vector2 position in positions) {
            if (position.x > 0 && position.y > 0) {
                positionList.Add(position);
            }
        }
    }
    /// <summary>
    /// UnityEngine.Random.Range with ints excludes the maximum, so a comes from 20..79 and b from
    /// 75..129; integer division by 10 and multiplying back gives x in 20..70 and y in 70..120 in
    /// steps of 10. Example: 57 becomes 50.
    /// </summary>
    protected void InitializeRandomPositions(int amount) {
        for (int i = 0; i <= amount; i++) {
            int a = 10 * (Random.Range(20, 80) / 10);
            int b = 10 * (Random.Range(75, 130) / 10);
            positionList.Add(new Vector2(a, b));
        }
    }
    public abstract IEnumerator Protocol();
    public IEnumerator Operate() {
        // Starting at the current time lets the first shot fire on the first frame.
        timeToFire = Time.fixedTime;
        while (true) {
            CheckLifePoints();
            AimedAttack();
            yield return null;
        }
    }
    /// <summary>
    /// Fires unaimed shots once timeToFire is reached. With several spawn points, timeToFire grows
    /// by deltaFire for each non-null point, so three points push the next volley 3 × deltaFire
    /// away.
    /// </summary>
    protected void Attack() {
        if (!defeated) {
            if (Time.time >= timeToFire) {
				GetComponent<R1_AudioScript>().Play();
				if (boltSpawnPosition.Length == 1) {
					timeToFire += deltaFire;
					Instantiate(shot, boltSpawnPosition[0].position, boltSpawnPosition[0].rotation);
				} else if (boltSpawnPosition.Length > 1) {
					for (int i = 0; i < boltSpawnPosition.Length; i++) {
						if (boltSpawnPosition[i] != null) {
							timeToFire += deltaFire;
							Instantiate(shot, boltSpawnPosition[i].position, spawnArray[i].rotation);
						}
					}
				}
			}
        }
    }
    /// <summary>
    /// Aims from the enemy's own position, not the spawn point, and every spawn point in a volley
    /// uses the same angle. Vector2.Angle gives an unsigned angle from +x between 0 and 180;
    /// example: player straight below gives direction (0,-1), angle 90 and rotation -90.
    /// </summary>
    protected void AimedAttack() {//Boltschuss zum Spieler
		if (!defeated) {
			if (boltSpawnPosition.Length == 1) {
				if (Time.time >= timeToFire) {
					timeToFire += deltaFire;
					Vector2 playerPosition = GameObject.Find("Player").transform.position;//Position des Spieler
					Vector2 direction = playerPosition - new Vector2(transform.position.x, transform.position.y);//Direction des Boltschusses
					float angle = Vector2.Angle(direction, new Vector2(1, 0));
					Instantiate(shot, boltSpawnPosition[0].position, Quaternion.Euler(0, 0, -angle));
                    GetComponent<R1_AudioScript>().Play();
				}
			} else if (boltSpawnPosition.Length > 1) {
				if (Time.time >= timeToFire) {
					timeToFire += deltaFire;
					Vector2 playerPosition = GameObject.Find("Player").transform.position;
					Vector2 direction = playerPosition - new Vector2(transform.position.x, transform.position.y);
					float angle = Vector2.Angle(direction, new Vector2(1, 0));
                    GetComponent<R1_AudioScript>().Play();
                    for (int i = 0; i < boltSpawnPosition.Length; i++) {
						if (boltSpawnPosition[i] != null) {
							Instantiate(shot, boltSpawnPosition[i].position, Quaternion.Euler(0, 0, -angle));
						}
					}
				}
			}
		}
	}
    /// <summary>
    /// Called every frame from Operate, so once life points are at or below zero DIE is started
    /// again on later frames as well; the dying flag keeps its sound to a single play.
    /// </summary>
    protected virtual void CheckLifePoints() {
        if (lifePoints <= 0) {
            defeated = true;
            Hurt("DIE");
        }
    }
    protected void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("BoltPlayer")) {
            // The hit sound comes from the object named BoltSpawn_0 for multi-spawn enemies and
            // from Rentier_BoltSpawn otherwise.
            if (boltSpawnPosition.Length > 1) {
                GameObject.Find("BoltSpawn_0").GetComponent<R1_AudioScript>().Play();
            } else {
                GameObject.Find("Rentier_BoltSpawn").GetComponent<R1_AudioScript>().Play();
            }
            lifePoints = lifePoints - 10;
            Destroy(other.gameObject);
            Hurt("HurtIE");
        }
    }
    protected void Hurt(string s) {
        StartCoroutine(s);
    }
    /// <summary>
    /// Stops the hurt flash, shows the hurt sprite and lowers alpha by 0.0001 per frame until it is
    /// below zero, about 10000 frames from full, then stops all coroutines and destroys the enemy.
    /// </summary>
    protected IEnumerator DIE() {
        dieIsRunning = true;
        try {
            StopCoroutine("HurtIE");
        }
        catch { }
        GetComponentInChildren<SpriteRenderer>().sprite = hurtSprite;
        if (!dying) {
            GameObject.Find("SantaFade").GetComponent<R1_AudioScript>().Play();
            dying = true;
        }
        while (GetComponentInChildren<SpriteRenderer>().color.a >= 0) {
            GetComponentInChildren<SpriteRenderer>().color = new Color(1, 1, 1, GetComponentInChildren<SpriteRenderer>().color.a - 0.0001f);
            yield return null;
        }
        StopAllCoroutines();
        Destroy(gameObject);
    }
    /// <summary>
    /// Shows the hurt sprite for 10 frames, then switches to the normal sprite at zero alpha and
    /// fades it in by 0.05 per frame, about 21 frames, until alpha passes 1.
    /// </summary>
    protected IEnumerator HurtIE() {
        int i = 0;
        while (i < 10) {
            GetComponentInChildren<SpriteRenderer>().sprite = hurtSprite;
            i++;
            yield return null;
        }
        GetComponentInChildren<SpriteRenderer>().sprite = normalSprite;
        GetComponentInChildren<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        while (GetComponentInChildren<SpriteRenderer>().color.a <= 1) {
            GetComponentInChildren<SpriteRenderer>().color = new Color(1, 1, 1, GetComponentInChildren<SpriteRenderer>().color.a + 0.05f);
            yield return null;
        }
        i = 0;
    }
}
