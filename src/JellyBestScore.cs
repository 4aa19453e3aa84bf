/*
 * On entering its animator state, moves the sprite to the Accessories sorting layer and fires one
 * of two accessory triggers.
 */
using UnityEngine;

public class JellyBestScore : StateMachineBehaviour {

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Accessories";
        // Random.Range with int bounds excludes the maximum, so the result is 0 or 1 and each
        // trigger has a 50% chance.
        if (Random.Range(0,2) == 0)
        {
            animator.SetTrigger("Marakass");
        }
        else
        {
            animator.SetTrigger("Sombrero");
        }
    }
}
