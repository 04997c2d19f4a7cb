/*
 * Each frame reads the player's life points and shows them as four head images worth 20 points
 * each, with index 0 the last to go. An exact multiple of 20 shows that many full heads; an odd
 * multiple of 10 shows the topmost remaining head as a half sprite at 0.7 alpha. Hidden heads get
 * a fully transparent color. Values that hit no branch, such as 75 or anything above 80, leave the
 * images as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class M1_LifeBarController : MonoBehaviour
{
	/// <summary>
	/// Keeps its last value when the lookup throws, for example once no Player object exists, so
	/// the bar stays at its last reading.
	/// </summary>
	int playerLifePoints;
	/// <summary>
	/// Indexed in reverse of the heads: halfHead[0] is used on head 3 and halfHead[3] on head 0, so
	/// four entries are needed.
	/// </summary>
	public Sprite[] halfHead;
	public Sprite normalHead;
	public Image[] lifeBarImages;
	void Update() {
		try {
			playerLifePoints = GameObject.Find("Player").GetComponent<PlayerController>().lifePoints;
		}
		catch { }
		// Sprites are reset here as well, because a half sprite may still be set from a lower
		// reading.
		if (playerLifePoints == 80) {
			lifeBarImages[3].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[2].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[1].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[0].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[3].GetComponent<Image>().sprite = normalHead;
			lifeBarImages[2].GetComponent<Image>().sprite = normalHead;
			lifeBarImages[1].GetComponent<Image>().sprite = normalHead;
			lifeBarImages[0].GetComponent<Image>().sprite = normalHead;
		}
		else if (playerLifePoints == 70){
			// Example at 70: head 3 shows the half sprite at 0.7 alpha and heads 0 to 2 are full.
			lifeBarImages[3].GetComponent<Image>().sprite = halfHead[0];
			lifeBarImages[3].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.7f);
			lifeBarImages[2].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[1].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[0].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[2].GetComponent<Image>().sprite = normalHead;
			lifeBarImages[1].GetComponent<Image>().sprite = normalHead;
			lifeBarImages[0].GetComponent<Image>().sprite = normalHead;
		}
        else if (playerLifePoints == 60) {
			// Heads are hidden by color alone and keep their sprite; a higher reading later
			// restores both.
			lifeBarImages[3].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[2].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[1].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[0].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[2].GetComponent<Image>().sprite = normalHead;
			lifeBarImages[1].GetComponent<Image>().sprite = normalHead;
			lifeBarImages[0].GetComponent<Image>().sprite = normalHead;
		}
        else if (playerLifePoints == 50) {
			lifeBarImages[2].GetComponent<Image>().sprite = halfHead[1];
			lifeBarImages[3].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[2].GetComponent<Image>().color = new Color(1f,1f,1f,0.7f);
			lifeBarImages[1].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[0].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[1].GetComponent<Image>().sprite = normalHead;
			lifeBarImages[0].GetComponent<Image>().sprite = normalHead;
		}
        else if (playerLifePoints == 40) {
			lifeBarImages[2].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[3].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[1].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[0].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[1].GetComponent<Image>().sprite = normalHead;
			lifeBarImages[0].GetComponent<Image>().sprite = normalHead;
		}
		else if (playerLifePoints == 30) {
			lifeBarImages[1].GetComponent<Image>().sprite = halfHead[2];
			lifeBarImages[3].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[2].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.7f);
			lifeBarImages[0].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[0].GetComponent<Image>().sprite = normalHead;
		}
        else if (playerLifePoints == 20) {
			lifeBarImages[3].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[2].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[1].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[0].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			lifeBarImages[0].GetComponent<Image>().sprite = normalHead;
		}
        else if (playerLifePoints == 10) {
			lifeBarImages[0].GetComponent<Image>().sprite = halfHead[3];
			lifeBarImages[3].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[2].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[1].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.7f);
		}
		else if (playerLifePoints <= 0) {
			lifeBarImages[3].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[2].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[1].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			lifeBarImages[0].GetComponent<Image>().color = new Color(0f,0f,0f,0f);
		}
	}
}
