using UnityEngine;
using DG.Tweening;

/// <summary>
/// A pickup: thrown away from the player and squashing in a loop. The subclasses set their look and
/// call InitMovement themselves; a plain Collectable (the cherry) does it here.
/// </summary>
public class Collectable : GamePawn
{
    private Tweener tScaler;

    public override void InitiateGamePawn()
    {
        base.InitiateGamePawn();
        if (GetType() == typeof(Collectable))
        {
            transform.localScale = new Vector3(2f, 2f, 2f);
            InitMovement();
        }
    }

    public override void InitMovement()
    {
        tScaler.Kill();
        float fBaseScale = transform.localScale.y;
        tScaler = transform.DOScale(new Vector3(fBaseScale + 0.075f, fBaseScale - 0.12f), 0.37f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);

        // Down when the player is above, and sideways to the far edge.
        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        float Ypos = Globals.ScreenSize.y + 500;
        float Xpos = Globals.ScreenSize.x;

        if (Player.transform.position.y > transform.position.y)
        {
            Ypos = 0;
        }

        if (Player.transform.position.x > transform.position.x)
        {
            Xpos *= -1;
        }

        rbRigidBody.AddForce((new Vector3(Xpos, Ypos) - transform.position) * 2, ForceMode2D.Impulse);
    }
}
