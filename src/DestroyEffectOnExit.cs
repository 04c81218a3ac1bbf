/*
 * Destroys the animated object once the entered state's clip length has elapsed.
 */
using UnityEngine;

public class DestroyEffectOnExit : StateMachineBehaviour {
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject, stateInfo.length);
    }
}
