/*
 * Once Follow is called, pushes this object's Rigidbody2D toward a target every physics step, and
 * sets the attached GamePawn's speed divider until Unfollow resets it.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour 
{
    public float Smooth = .6f;

    private GameObject Target;
    private bool DoFollow;
    private Rigidbody2D rbRigidBody;
    private GamePawn Follower;

    void Awake()
    {
        rbRigidBody = GetComponent<Rigidbody2D>();      
        Follower = GetComponent<GamePawn>();
    }

    void FixedUpdate()
    {
        if (DoFollow)
        {
            // The impulse grows with the offset, so a target 3 units away gets an impulse of
            // length 3 each step.
            rbRigidBody.AddForce(Target.transform.position - transform.position, ForceMode2D.Impulse);
        }
    }

    public void Follow(GameObject target, float fSpeedDevider = 2.6f)
    {
        Follower.fSpeedDivider = fSpeedDevider;
        Target = target;
        DoFollow = true;
    }

    public void Unfollow()
    {
        // The divider goes back to 1, not to its earlier value; Target is kept but no longer used.
        Follower.fSpeedDivider = 1;
        DoFollow = false;
    }
}
