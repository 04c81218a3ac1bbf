/*
 * Replaces this object's Animator controller with a given override controller, swapping its whole
 * animation set.
 */
using UnityEngine;

public class AnimatorOverrider : MonoBehaviour
{
    private Animator anim;

    void Awake ()
    {
        anim = GetComponent<Animator>();
    }

    public void SetAnimations(AnimatorOverrideController overrideController)
    {
        anim.runtimeAnimatorController =  overrideController;
    }
}
