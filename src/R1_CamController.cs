using UnityEngine;

/// <summary>
/// Main camera of R1: it follows the player's height while he is in a jump and otherwise stays
/// where it is.
/// </summary>
public class R1_CamController : MonoBehaviour
{
    private bool playerIsJumping;

    //Höhenabstand zum Spieler beim Absprung
    private float heightOffset;

    public void SetPlayerIsJumping(bool arg)
    {
        playerIsJumping = arg;
        if (arg)
        {
            heightOffset = transform.position.y - GameObject.Find("Player").transform.position.y;
        }
    }

    void LateUpdate()
    {
        if (playerIsJumping)
        {
            transform.position = new Vector3(transform.position.x, GameObject.Find("Player").transform.position.y + heightOffset, transform.position.z);
        }
    }
}
