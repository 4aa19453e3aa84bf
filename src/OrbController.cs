using UnityEngine;

/// <summary>
/// Orb collectable that, when spawned, runs the base setup and takes the collectable color. It then
/// doubles its scale, picks the current orb sprite, and spins with a torque impulse before the base
/// movement starts.
/// </summary>
public class OrbController : Collectable 
{
	public override void InitMovement()
    {
		transform.localScale = new Vector3(2,2,2);
		srRenderer.sprite = SpriteManager.instance.GetCurrentOrb();
		rbRigidBody.AddTorque(15000, ForceMode2D.Impulse);
		base.InitMovement();
	}
	public override void InitiateGamePawn()
    {
		base.InitiateGamePawn();
		srRenderer.color = ColorManager.CollectableColor;
		InitMovement();
	}
}
