/*
 * Drives a reindeer enemy along a scripted route and, on first defeat, extends the enemy's time
 * unless Santa is set and bumps the scene's tally.
 */
using UnityEngine;
using System.Collections;

public class M1_RentierController : M1_FiendController
{
    /// <summary>
    /// Makes the reward once-only, so repeated calls after death add no time or count.
    /// </summary>
    private bool increasedScore;
    // Use this for initialization
    void Start()
    {
        base.Start();
        increasedScore = false;
    }

    public override IEnumerator Protocol()
    {
		yield return StartCoroutine("MoveTo", positionList [0]);
		StartCoroutine ("Operate");
		yield return StartCoroutine("MoveTo", positionList[1]);
		// Not awaited, so the move to the third point overlaps the rotation below.
		StartCoroutine ("MoveTo", positionList[2]);
		yield return StartCoroutine ("Rotate");
		yield return StartCoroutine (ComplexMovement(positionList, 3, 5));
    }

    protected override void CheckLifePoints()
    {
        {
            if (lifePoints <= 0)
            {
                defeated = true;
                if (!increasedScore)
                {
                    if (!GameObject.Find("Enemy").GetComponent<EnemyController>().GetSanta())
                    {
                        GameObject.Find("Enemy").GetComponent<EnemyController>().IncreaseTime();
                    }
                    // Errors here, such as no Ruler object, are ignored so the death still
                    // completes.
                    try { 
                    GameObject.Find("Ruler").GetComponent<SceneController>().destroyedReindeers++;
                    } catch
                    {
                    }
                    increasedScore = true;
                }
                Hurt("DIE");
            }
        }
    }
}
