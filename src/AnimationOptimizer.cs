/*
 * Turns the nearest Animator on this object or its parents on when this object's renderer becomes
 * visible to a camera, and off when it becomes invisible.
 */
using UnityEngine;

public class AnimationOptimizer : MonoBehaviour
{
	void OnBecameVisible ()
	{
		if(this.gameObject != null)
		{
			Animator parentAnimator = this.GetComponentInParent<Animator>();
			
			if(parentAnimator != null)
			{
				parentAnimator.enabled = true;
			}
		}
	}
	
	void OnBecameInvisible ()
	{
		if(this.gameObject != null)
		{
			Animator parentAnimator = this.GetComponentInParent<Animator>();
			
			if(parentAnimator != null)
			{
				parentAnimator.enabled = false;
			}
		}
	}
}
