/*
 * Large diamond collectable tinted with the collectable color and rescaled to Size (2) on every
 * InitMovement, before the base movement starts.
 */
using UnityEngine;

public class LargeDiamond : Collectable
{
    float Size = 2.0f;

    public override void InitiateGamePawn()
    {
        base.InitiateGamePawn();
        srRenderer.color = ColorManager.CollectableColor;
        InitMovement();
    }

    public override void InitMovement()
    {
        transform.localScale = new Vector3(Size, Size, Size);
        base.InitMovement();
    }
}
