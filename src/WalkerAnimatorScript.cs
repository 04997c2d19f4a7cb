using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on Donny and sets the parameters of his Animator: walking direction, front or back,
/// interaction and flying.
/// </summary>
public class WalkerAnimatorScript : MonoBehaviour
{
    private bool isFlying;

    //Laufrichtung aus WalkerMovement übernehmen
    void Update()
    {
        GetComponent<Animator>().SetInteger("walkingDirection", WalkerMovement.GetWalkingDirection());
    }

    public void SetWalkingToFrontOrBack(int n)
    {
        GetComponent<Animator>().SetInteger("walkingToFrontOrBack", n);
    }

    public void SetAnimatorInteraction(bool arg)
    {
        GetComponent<Animator>().SetBool("isInteracting", arg);
    }

    public void SetIsFlying(bool arg)
    {
        isFlying = arg;
        GetComponent<Animator>().SetBool("isFlying", arg);
    }

    public bool GetIsFlying()
    {
        return isFlying;
    }

    //Klick auf Donny: nur mit dem Rotorschrauber im GhostHook fliegt er los
    public void OnClick(BaseEventData data)
    {
        if (GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().GetAttachedItemTag().Equals("R1_Rotorschrauber"))
        {
            SetIsFlying(true);
            GetComponent<R1_AudioScript>().PlayLoop();
        }
    }
}
