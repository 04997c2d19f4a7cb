using UnityEngine;

/// <summary>
/// The player of the minigame: the arrow keys move him, f fires a bolt. A hit costs 10 life
/// points; at 0 he is dead and the minigame starts again.
/// </summary>
public class PlayerController : MonoBehaviour {

	public int lifePoints = 80;
	public bool dead;
	public float speed = 40f;

	//Prefab des Schusses (Tag "BoltPlayer", bewegt vom BoltController)
	public GameObject bolt;

	private bool unbreakable;

	void Update () {
		Vector2 direction = new Vector2(0, 0);
		if (Input.GetKey("left")) {
			direction.x = -1;
		} else if (Input.GetKey("right")) {
			direction.x = 1;
		}
		if (Input.GetKey("up")) {
			direction.y = 1;
		} else if (Input.GetKey("down")) {
			direction.y = -1;
		}
		transform.position = (Vector2)transform.position + direction * (speed * Time.deltaTime);

		if (Input.GetKeyDown("f")) {
			Instantiate(bolt, transform.position, Quaternion.Euler(0, 0, 0));
		}
	}

	//Treffer durch alles außer den eigenen Schüssen und dem Heilitem, das selbst heilt
	void OnTriggerEnter2D(Collider2D other) {
		if (unbreakable || other.CompareTag("BoltPlayer") || other.GetComponent<M1_HealthItemController>() != null) {
			return;
		}
		lifePoints -= 10;
		if (other.GetComponent<M1_FiendController>() == null) {
			Destroy(other.gameObject); // enemies fall only to the player's bolts
		}
		if (lifePoints <= 0 && !dead) {
			dead = true;
			GameObject.Find("Ruler").GetComponent<SceneController>().StartCoroutine("Reload");
		}
	}

	public void SetUnbreakable(bool arg) {
		unbreakable = arg;
	}
}
