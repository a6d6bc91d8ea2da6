/*
 * An animator state behaviour that flips the animator's IsFiring flag each time the attached state
 * is entered, so consecutive entries alternate the flag. It also logs which of three named fire
 * states was entered, along with the new flag value.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Battle
{
    public class FireCycleController : StateMachineBehaviour
    {
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            bool isFiring = animator.GetBool("IsFiring");
            // toggle isFiring in here
            animator.SetBool("IsFiring", !isFiring);
            string onStateEnterMessage;
            if (stateInfo.IsName("Pre Fire"))
            {
                onStateEnterMessage = "Pre Fire";
            }
            else if (stateInfo.IsName("Fire Cycle"))
            {
                onStateEnterMessage = "Fire Cycle";
            }
            else if (stateInfo.IsName("Fire Recoil"))
            {
                onStateEnterMessage = "Fire Recoil";
            }
            else
            {
                onStateEnterMessage = "Unknown!!?!";
            }

            Debug.Log("Entering state: " + onStateEnterMessage + ". Setting Firing to " + !isFiring);
        }
    }
}
