/*
 * Adds force toward Hilfszielchen on any collision except with the tagged floor. Touching the
 * floor starts a pull toward target with thrust every frame. The pull stops after SecondsToStop,
 * but it is checked only while the object is still beyond threshold.
 */
using UnityEngine;

public class Gravipull : MonoBehaviour {

	public Transform target;
	public GameObject floor;
	public Transform Hilfszielchen;
	public float threshold;
	public float Schubser;
	public int SecondsToStop;
	public float thrust;

	private Rigidbody rb;
	private bool isPulling;
	private Vector3 direction;
	private float TimeBegin;

	void Start ()
	{
		isPulling = false;
		rb = GetComponent<Rigidbody>();
	}

	void Awake() 
	{
		isPulling = false;
		rb = GetComponent<Rigidbody>();
		// The tagged floor found here replaces any floor assigned in the Inspector.
		floor = GameObject.FindWithTag ("R1_Boden");

	}

	void Update()
	{
		if (isPulling == true) {
			MoveTowardsTarget();
		} 
	}

	void OnCollisionEnter(Collision other) {
		if (other.gameObject == floor) {
			isPulling = true;
			TimeBegin = Time.time;
		} else {
			direction = (Hilfszielchen.position - transform.position);
			direction = direction.normalized;
			rb.AddForce(direction * Schubser);
		} 
	}


	void MoveTowardsTarget()
	{
		direction = (target.position - transform.position);
		if (direction.magnitude > threshold) {
			direction = direction.normalized;
			rb.AddForce(direction * thrust);
			// When time runs out, the pull stops and velocity is zeroed. A floor hit can start it
			// again.
			if (Time.time >= TimeBegin + SecondsToStop) {
				rb.velocity = new Vector3 (0f, 0f, 0f);
				rb.freezeRotation = false;
				isPulling = false;
			}
		} else 
		{
			// Within threshold, horizontal velocity is cleared and gravity is kept, and rotation
			// is frozen.
			rb.velocity = new Vector3(0, rb.velocity.y, 0);
			rb.freezeRotation = true;
		}
	}
}
