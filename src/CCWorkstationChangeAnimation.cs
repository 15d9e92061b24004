/*
 * Plays the named Spine animation once on track 0, and does nothing when the object has no
 * SkeletonAnimation.
 */
using Spine.Unity;
using UnityEngine;

public class CCWorkstationChangeAnimation : MonoBehaviour
{
    public void ChangeAnimation(string animation)
    {
        var skeletonAnimation = GetComponent<SkeletonAnimation>();
        if(skeletonAnimation)
        {
            skeletonAnimation.AnimationState.SetAnimation(0, animation, false);
        }
    }
}
