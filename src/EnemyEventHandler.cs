/*
 * Reacts to game-wide events for one enemy jelly, acting on the parent object that holds the
 * EnemyController, Rigidbody2D and sprites. HandleEventer switches on the event type to change the
 * tint, animation triggers, speed divider or exit motion. The tweens it starts are kept in fields
 * so ResetTweens, revival and the disappear path can kill them before new ones start.
 * EnemyElectrefy saves the velocity and freezes the jelly, and StopElectricityAfterRevive restores
 * it. The DisappearJelly fade ends in DestroyEnemy, which resets the controller's tweens and
 * passes the enemy to GameManager.
 */
using UnityEngine;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRAEventerBus;
using DG.Tweening;

public class EnemyEventHandler : EventerHandler {

    private Color32 JellyColor = new Color32(88, 195, 189, 255);
    private GameObject Enemy;
    private Tweener ColorTween, ElectrefyJelly, ElectrefyJellyBubbles;
    private Vector3 VelocityBeforeDeath;

    private void Awake()
    {
        // The handler sits on a child, child 1 of the enemy, so every later call goes through this
        // parent reference.
        Enemy = transform.parent.gameObject;
    }

    // Kill tweens
    public void ResetTweens()
    {
        // EnemyController.InitiateGamePawn calls this when an enemy is started again, so tweens
        // from its previous life stop before new ones are made.
        ElectrefyJelly.Kill(false);
        ElectrefyJellyBubbles.Kill(false);
        ColorTween.Kill(false);
    }


	// On eventer
	public override void HandleEventer(IEventer eventer) {
        switch (eventer.Type)
        {
            case EventerType.PacManModeStart:
                if (string.Equals(Enemy.tag, "EnemyBoss"))
                    Enemy.GetComponent<EnemyBossController>().KillInvokes();
                // Alpha 153 of 255 leaves the jelly about 60% opaque during PacMan mode.
                Enemy.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 153);
                Enemy.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                ColorTween.Kill(false);
                // After 3 s the tint yoyos endlessly between the pale white and the jelly's own
                // color. Only PacManModeEnd or ResetTweens stops it.
                ColorTween = Enemy.GetComponent<SpriteRenderer>().DOColor(ColorManager.GetJellyColor(Enemy.GetComponent<EnemyController>().EnemyColorId), 0.2f).SetLoops(-1, LoopType.Yoyo).SetDelay(3.0f);

                // Pacman animations
                Enemy.transform.GetChild(0).gameObject.GetComponent<Animator>().SetTrigger("Pacman");
                Enemy.GetComponent<Animator>().SetTrigger("Pacman");
                Enemy.transform.GetChild(2).GetComponent<Animator>().SetTrigger("Pacman");
                break;

            case EventerType.PacManModeEnd:
				// Give the enemy a push.
				Enemy.GetComponent<Rigidbody2D>().AddForce((new Vector3(0 + UnityEngine.Random.Range(0, 300), 0 + UnityEngine.Random.Range(0, 300), 0) - transform.position) * 10, ForceMode2D.Impulse);

                Enemy.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                ColorTween.Kill(false);
                // Make transparent jelly normal again.
                Enemy = transform.parent.gameObject;
                Enemy.GetComponent<SpriteRenderer>().color = ColorManager.GetJellyColor(Enemy.GetComponent<EnemyController>().EnemyColorId);
                Enemy.GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);

                // Regular animations
                Enemy.transform.GetChild(0).gameObject.GetComponent<Animator>().SetTrigger("Regular");
                Enemy.GetComponent<Animator>().SetTrigger("Pacman");
                Enemy.transform.GetChild(2).GetComponent<Animator>().SetTrigger("Pacman");
                break;
            case EventerType.LevelStart:
                break;
            case EventerType.NewHighScore:
                break;
            case EventerType.ChangeSpeed:
                // Min and max speed are read again from GameManager each time this event arrives.
                transform.parent.GetComponent<EnemyController>().ChangeSpeed(GameManager.instance.GetMinSpeed(), GameManager.instance.GetMaxSpeed());
                break;
            case EventerType.IceCollected:
                Enemy.GetComponent<GamePawn>().fSpeedDivider = 3.0f;
                break;
            case EventerType.WorldMelt:
                // Sets the divider back to 1, undoing the 3 that IceCollected set.
                Enemy.GetComponent<GamePawn>().fSpeedDivider = 1.0f;
                break;
            case EventerType.DanceStopped:
                // A true flag kills the dance at once; false lets EnemyController ease its time
                // scale down over 2.5 s first.
                Enemy.GetComponent<EnemyController>().StopDancing(((DanceStoppedEventer)eventer).IsPacMan);
                break;
            case EventerType.LevelEnd:
                if (string.Equals(Enemy.tag, "EnemyBoss"))
                    Enemy.GetComponent<EnemyBossController>().KillInvokes();
                // screen_size is the world position of the screen's top-right corner. The target
                // starts 50 units past it and is mirrored by the jelly's half of the screen.
                // Example: corner (540,960) and jelly at (-10,5) gives (-590,-50).
                Vector3 screen_size = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
                Vector3 to_move_to = new Vector3(screen_size.x + 50f, screen_size.y + 50f);

                if (transform.position.x < 0)
                {
                    to_move_to = new Vector3((-1 * screen_size.x) - 50f, to_move_to.y);
                }

                if (transform.position.y < screen_size.y / 2)
                {
                    to_move_to = new Vector3(to_move_to.x, -50f);
                }

                // The collider goes off so the leaving enemy can no longer be hit. It leaves in the
                // 0.3 s that DisappearJelly fades it, so no move outlives its recycling.
                Enemy.GetComponent<Collider2D>().enabled = false;
                Enemy.transform.DOMove(to_move_to, 0.3f);
                break;
            case EventerType.DisappearJelly:
                Enemy.transform.GetComponent<Animator>().Stop();
                Enemy.transform.GetChild(2).GetComponent<Animator>().Stop();
                ElectrefyJelly.Kill(false);
                ElectrefyJellyBubbles.Kill(false);
                // The eyes take the longest fade, 0.3 s, so destruction waits until the 0.15 s
                // bubble and body fades have also ended.
                Enemy.transform.GetChild(0).GetComponent<SpriteRenderer>().DOColor(new Color32(0, 0, 0, 0), 0.3f).OnComplete(() => {
                    DestroyEnemy();
                });
                Enemy.transform.GetChild(2).GetComponent<SpriteRenderer>().DOColor(new Color32(0, 0, 0, 0), 0.15f);
                Enemy.GetComponent<SpriteRenderer>().material.DOFade(0, 0.15f);
                break;
        }
	}

    /// <summary>
    /// Stops the electricity after the enemy is revived.
    /// </summary>
    public void StopElectricityAfterRevive()
    {
        // The flicker loops may be killed partway, so both materials are set back to opaque white
        // here.
        ElectrefyJelly.Kill(false);
        ElectrefyJellyBubbles.Kill(false);
        Enemy.GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
        Enemy.transform.GetChild(2).GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
        Enemy.GetComponent<Collider2D>().enabled = true;
        // Uses the velocity saved by EnemyElectrefy, then adds the same random push as
        // PacManModeEnd, scaled by 2 instead of 10.
        Enemy.GetComponent<Rigidbody2D>().velocity = VelocityBeforeDeath;
        Enemy.GetComponent<Rigidbody2D>().AddForce((new Vector3(0 + UnityEngine.Random.Range(0, 300), 0 + UnityEngine.Random.Range(0, 300), 0) - transform.position) * 2, ForceMode2D.Impulse);
    }

	// Make the enemy electrefy out.
    public void EnemyElectrefy()
    {
        // The velocity is saved before freezing so a revive can restore it.
        VelocityBeforeDeath = Enemy.GetComponent<Rigidbody2D>().velocity;
        Enemy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Enemy.GetComponent<Collider2D>().enabled = false;

        // Child 4 holds a separate set of eyes for the electrified look, tinted with the pale
        // jelly color.
        GameObject electrefyEyes = Enemy.transform.GetChild(4).gameObject;
        SpriteRenderer colorEyes = electrefyEyes.GetComponent<SpriteRenderer>();
        colorEyes.enabled = true;
        electrefyEyes.GetComponent<Animator>().SetTrigger("Electrefy");
        colorEyes.color = ColorManager.GetJellyColorPale(Enemy.GetComponent<EnemyController>().EnemyColorId);

        // Twelve yoyo loops of 0.09 s flicker for 1.08 s. An even loop count ends back at the
        // starting alpha.
        ElectrefyJelly = Enemy.GetComponent<SpriteRenderer>().material.DOFade(0, 0.09f).SetLoops(12, LoopType.Yoyo);
        ElectrefyJellyBubbles = Enemy.transform.GetChild(2).GetComponent<SpriteRenderer>().material.DOFade(0, 0.09f).SetLoops(12, LoopType.Yoyo);
    }

	// Destroy the enemy after electrefication.
    private void DestroyEnemy()
    {
        // The controller's tweens are killed before GameManager takes the enemy.
        Enemy.GetComponent<EnemyController>().ResetEnemy();
        GameManager.instance.DestroyMushroom(Enemy, 0, false);
    }
}
