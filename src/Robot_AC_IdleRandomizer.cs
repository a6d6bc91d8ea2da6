using UnityEngine;

/// Picks a random idle animation each time the current idle loop finishes.
public class Robot_AC_IdleRandomizer: StateMachineBehaviour
{
    public int NumberOfBlendAnims = 4;
    public string NameOfParameterToRandomize = "IdleChooseAnim"; 
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //Allow the idle to finish animating before choosing new animation to prevent "jitters"
        if (stateInfo.normalizedTime % 1 > .99f)
        {
            RandomPickNextAnim(animator);
        }
    }
    private void RandomPickNextAnim(Animator animator)
    {
        // Integer range 0..NumberOfBlendAnims-1, so 4 gives blend values 0, 1, 2 or 3.
        int randomAnim = Random.Range(0, NumberOfBlendAnims);
        animator.SetFloat(NameOfParameterToRandomize, randomAnim);
    }
}
