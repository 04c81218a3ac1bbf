/*
 * Applies the override controller at the given index through the AnimatorOverrider, and ignores
 * requests while the game is paused.
 */
using UnityEngine;

public class SetDirection : MonoBehaviour
{
    [SerializeField]
    private AnimatorOverrideController[] overrideControllers;
    [SerializeField]
    private AnimatorOverrider overrider;

    public void Set(int value)
    {
        if(!PauseMenu.paused)
            overrider.SetAnimations(overrideControllers[value]);
    }
}
