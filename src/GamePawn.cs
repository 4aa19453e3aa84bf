using UnityEngine;

/// <summary>
/// Base for moving pieces: keeps speed between the min and max limits and pushes pieces that leave
/// the screen back toward the centre.
/// </summary>
public abstract class GamePawn : MonoBehaviour {

	protected bool OnCollisionCorner;
    protected Rigidbody2D rbRigidBody = null;
    protected Vector3 ScreenSpace;
    protected float ScreenCenter;

    protected float maxSpeed = 400.0f;
    protected float minSpeed = 200.0f;
    float ColliderY, ColliderX;
    protected SpriteRenderer srRenderer = null;
    public abstract void InitMovement();
	
    /// <summary>
    /// Divides both speed limits. InitiateGamePawn sets it to 1, which leaves the limits as they
    /// are.
    /// </summary>
    public float fSpeedDivider { get; set; } //This is only declared to make an exception on iPad devices to have a homogeneous speed (Same distance/time to reach the opposite side). This is done to compensate the fact that the number of pixels are highly different from an iPhone 5s to an iPad 4 or an iPad Air 2.

    public virtual void InitiateGamePawn()
    {
        fSpeedDivider = 1;
        ChangeSpeed(GameManager.instance.GetMinSpeed(), GameManager.instance.GetMaxSpeed());
    }

    protected virtual void Awake()
    {
        ScreenSpace = Globals.ScreenSize;
        ScreenCenter = Globals.ScreenCenter;
        rbRigidBody = GetComponent<Rigidbody2D>();
        srRenderer = GetComponent<SpriteRenderer>();
        // Collider extents are read once in Awake, so later scale changes don't move the
        // off-screen margins.
        ColliderY = GetComponent<Collider2D>().bounds.extents.y;
        ColliderX = GetComponent<Collider2D>().bounds.extents.x;
    }

    public void ChangeSpeed(float fMinSpeed, float fMaxSpeed)
    {
        minSpeed = fMinSpeed;
        maxSpeed = fMaxSpeed;
    }
    //Keeps the speed within its limits and pushes objects that leave the play area back towards the center
    private void FixedUpdate()
    {
        if (!OnCollisionCorner)
        {
            // Speed is clamped only when not on a corner collision. A zero velocity stays zero,
            // because normalized of a zero vector is zero.
            if (rbRigidBody.velocity.magnitude > maxSpeed / fSpeedDivider)
            {
                rbRigidBody.velocity = rbRigidBody.velocity.normalized * maxSpeed / fSpeedDivider;
            }
            else if (rbRigidBody.velocity.magnitude < minSpeed / fSpeedDivider)
            {
                rbRigidBody.velocity = rbRigidBody.velocity.normalized * (minSpeed / fSpeedDivider);
            }
        }

        // The allowed area is two collider extents wider than the screen on each side. The bottom
        // edge is ScreenCenter, not the screen's bottom.
        if (transform.position.x < ((Globals.ScreenSize.x + (ColliderX * 2)) * -1) || transform.position.x > Globals.ScreenSize.x + (ColliderX * 2) || transform.position.y < Globals.ScreenCenter - (ColliderY * 2) || transform.position.y > Globals.ScreenSize.y + (ColliderY * 2))
        {
            // The impulse is 1000 times the offset to the point (0, half screen height), so pieces
            // far away get a much larger push.
            rbRigidBody.AddForce(((new Vector3(0f, Globals.ScreenSize.y / 2f)) - transform.position) * 1000, ForceMode2D.Impulse);
        }
    }
}
