/*
 * Ice collectable that runs the base pawn setup, shrinks itself to 0.8 scale, then starts the base
 * movement.
 */
using UnityEngine;

public class IceController : Collectable {

	public override void InitiateGamePawn()
    {
        base.InitiateGamePawn();
        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        InitMovement();
    }

    public override void InitMovement()
    {   
        base.InitMovement();
    }
}
