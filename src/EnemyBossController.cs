using UnityEngine;

/// <summary>
/// The boss jelly: once launched it leads the jellies into the dance of its colour.
/// </summary>
public class EnemyBossController : EnemyController
{
    public float DanceDelay = 1f;

    protected override void CompletedLaunch(Vector3 direction)
    {
        base.CompletedLaunch(direction);
        Invoke("MakeJelliesDance", DanceDelay);
    }

    public void MakeJelliesDance()
    {
        GameManager.instance.Dance(PiruetManager.GetDanceType(ColorManager.GetJellyColor(EnemyColorId)));
    }

    public void KillInvokes()
    {
        CancelInvoke("MakeJelliesDance");
    }
}
