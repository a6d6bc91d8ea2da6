/*
 * Animator state behaviour that, each time one of its states is entered, flips the animator's
 * "IsFiring" bool and logs which of three named states was entered along with the new flag value.
 */
using UnityEngine;

public class FireCycleController : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
        int layerIndex)
    {
        bool isFiring = animator.GetBool("IsFiring");
        // The flag is toggled rather than set, so two entries in a row bring it back to its
        // starting value.
        animator.SetBool("IsFiring", !isFiring);

        string stateName;
        if (stateInfo.IsName("Pre Fire"))
        {
            stateName = "Pre Fire";
        }
        else if (stateInfo.IsName("Fire Cycle"))
        {
            stateName = "Fire Cycle";
        }
        else if (stateInfo.IsName("Fire Recoil"))
        {
            stateName = "Fire Recoil";
        }
        else
        {
            stateName = "Unknown!!?!";
        }
        Debug.Log("Entering state: " + stateName + ". Setting Firing to " + !isFiring);
    }
}
