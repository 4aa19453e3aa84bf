using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRAUtils;

/// <summary>
/// Enemy pawn: sets its own draw order and colour, announces itself with a pulsing light, then
/// launches and reacts to hits. Child 0 holds the eyes, child 1 the event handler and child 2 the
/// bubbles sprite.
/// </summary>
public class EnemyController : GamePawn {

    private float EnemyLaunchTime = 1.0f;  // Duration of each loop of the launch light, in seconds.
    private int number_of_loops = 2;       // Number of "LoopAndGlow" loops during enemy launch.
    private float percentage;              // Used for setting new tweens.
    private float scale;                   // Same as above.
    protected DG.Tweening.Tweener tScaler; // Looping squash and stretch of the jelly.
    public GameObject Light;
    private GameObject LastHittedObject;
    public CircleCollider2D JellyMagnet;
    private GameObject Player;
    public int EnemyColorId { get; set; }
    public Sequence sqcDance { get; set; }
    private Tween Shake;
    private float JellyRadius;
    private Queue Collisions;
    /// <summary>
    /// Shared by every enemy and never reset here, so each initialised enemy takes three fresh
    /// sorting orders above all earlier ones.
    /// </summary>
    private static int GameObjectLayer = 0;
    private Vector3 ScreenSize;
    private Tweener LightPunch, LightYoyo, ElectrecuteTween;

    private void Start()
    { 
        rbRigidBody = GetComponent<Rigidbody2D>();
        Player = GameObject.FindGameObjectWithTag("Player");
        // Needs a Player-tagged object with a CircleCollider2D on its third child, or Start
        // throws.
        JellyMagnet = Player.transform.GetChild(2).gameObject.GetComponent<CircleCollider2D>();
        ChangeSpeed(GameManager.instance.GetMinSpeed(), GameManager.instance.GetMaxSpeed());
    }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Called by enemy event handler, stop the dance.Pacman also forces this function.
    /// </summary>
    public void StopDancing(bool Pacman = false)
    {
        // Stops any running slowdown first, so two EaseSpeed coroutines never lower the same
        // timeScale at once.
        StopCoroutine("EaseSpeed");

        if (!Pacman)
        {
            if (sqcDance != null)
                StartCoroutine("EaseSpeed");
        }

        else
        {
            KillDance();
        }
    }

    /// <summary>
    /// A coroutine to decrease the dance speed gradually.
    /// </summary>
    private IEnumerator EaseSpeed()
    {
        float fCurrTime = Time.time;

        // Runs for about 2.5 seconds, taking 0.0085 from timeScale each frame while it is at least
        // 0.005. At 60 fps that is about 150 steps, enough to bring 1 close to zero before the
        // dance is killed.
        while (Time.time - fCurrTime <= 2.5f){
            if (sqcDance.timeScale >= 0.005f)
                sqcDance.timeScale -= 0.0085f;  
            yield return null;
        }
        KillDance();
    }

    /// <summary>
    /// Kills the dance.
    /// </summary>
    private void KillDance()
    {
        if (sqcDance != null)
        { 
            // Puts timeScale back to 1 before the kill, so the eased slowdown is not left on the
            // sequence.
            sqcDance.timeScale = 1f;
            sqcDance.Kill(false);
        }

        if (string.Equals( gameObject.tag, "EnemyBoss"))
            GetComponent<FollowTarget>().Unfollow();
    }

	// Get the layer for a gameObject.
    private void GetLayerForGamePawn()
    {
        // Body, bubbles and eyes take three consecutive orders, for example 6, 7 and 8, so the
        // eyes draw on top and no two enemies overlap in order.
        transform.GetComponent<SpriteRenderer>().sortingOrder = GameObjectLayer;
        GameObjectLayer++;
        transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = GameObjectLayer;
        GameObjectLayer++;
        // Eyes layer. Will be at the top.
        transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = GameObjectLayer;
        GameObjectLayer++;
    }

    /// <summary>
    /// Starts-up an enemy, sets the movement, sprite and colors.
    /// </summary>
    public override void InitiateGamePawn()
    {
        base.InitiateGamePawn();

        GetLayerForGamePawn();

        ScreenSize = Globals.ScreenSize;

        // Set active and dance.
        gameObject.SetActive(true);
        // Passing false only starts the eased stop when a dance sequence exists; nothing is killed
        // here right away.
        StopDancing(false);
        
        if (SingletonGO<SSManager>.Instance.GetActiveSkinName() == "Rodrigo")
            GetComponent<ReskinEnemy>().enabled = true;
        else
            GetComponent<ReskinEnemy>().enabled = false;

        // The colour id must be set before InitMovement, because the launch light takes its colour
        // from EnemyColorId.
        SetEnemyColors();

        // Clears tweens left by an earlier life, such as pac-man colour loops or electrify fades.
        transform.GetChild(1).GetComponent<EnemyEventHandler>().ResetTweens();

        Transform JellyEyes = transform.GetChild(0);
        JellyEyes.gameObject.SetActive(true);
        JellyEyes.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        JellyEyes.GetComponent<Animator>().SetTrigger("Regular");

        GetComponent<Collider2D>().enabled = true;
        InitMovement();
        transform.GetComponent<Animator>().Play("JellyMovement");
        transform.GetChild(0).GetComponent<Animator>().Play("EnemyEyesAnimationRegular");
        transform.GetChild(2).GetComponent<Animator>().Play("Idle");
    }

	// Sets the color of the enemy from colorManager, as well as the pale color of the jelly.
    protected void SetEnemyColors()
    {
        // Get the color and save the id of the color.
        int color_id = ColorManager.GetNextJellyColor();
        Color32 color = ColorManager.GetJellyColor(color_id);

        Color32 jelly_color_pale = ColorManager.GetJellyColorPale(color_id);

        // Get the material and fade towards white.
        SpriteRenderer m_spriteRenderer = GetComponent<SpriteRenderer>();

        // Set the bubbles color
        transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
        transform.GetChild(2).GetComponent<SpriteRenderer>().color = jelly_color_pale;

        // Set the central color
        GetComponent<ChangeColorTo>().ChangeColor(color);
        // The fade runs over 0.1 s while the colour is set to white straight away, so the body
        // reappears even after DisappearJelly faded it to 0.
        m_spriteRenderer.material.DOFade(1, 0.1f);
        m_spriteRenderer.material.color = ColorManager.White;
        EnemyColorId = color_id;

        // Set the energy ball color
        transform.GetChild(2).GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);

        // Tells listeners the new main and pale colours of this enemy.
        EventerBus.Instance.FireEventer(new ColorChangedEventer(color, jelly_color_pale));
    }

	// Reset the enemy.
    public virtual void ResetEnemy()
    {
        // Kills every tween this controller may still own, so a reused enemy starts with no
        // leftover loops.
        LightPunch.Kill(false);
        LightYoyo.Kill(false);
        ElectrecuteTween.Kill(false);
        tScaler.Kill(false);
        Shake.Kill(false);
    }

	// Initialize the movement of the enemy. Launch it from a set place.
    public override void InitMovement()
    {
        ScreenCenter = Globals.ScreenCenter;

        // Kills the old squash loop before a new one starts, otherwise two loops would fight over
        // localScale.
        tScaler.Kill(false);
        transform.localScale = new Vector3(0.8f, 0.8f);
        float scale = transform.localScale.y;
        // Loops between 0.8 and (0.875, 0.68) in scale forever with a yoyo, for a squash and
        // stretch effect.
        tScaler = transform.DOScale(new Vector3(scale + 0.075f, scale - 0.12f), 0.37f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);

        float off_screen_padding = 120f;
        float ScreenOffY = ScreenSize.y + off_screen_padding / 2;

        // Right-hand launch value is ScreenSize.x minus 120, and it is negated in the OnComplete,
        // so an enemy on the right aims at the mirrored left side.
        float ScreenOffRightX = ((ScreenSize.x - off_screen_padding));
        float ScreenOffLeftX = ScreenOffRightX - off_screen_padding;

        JellyRadius = GetComponent<Collider2D>().bounds.size.y;

        // Enemy on the left side of the screen.
        if (transform.position.x <= 0)
        {
            // On the left side the value becomes -ScreenSize.x + 120; negated later it aims at the
            // right side.
            ScreenOffRightX = (-1 * ScreenSize.x) + off_screen_padding; 

            ScreenOffLeftX = ScreenOffRightX + off_screen_padding;
        }

        var EndPositionY = ScreenCenter; 

        // An enemy below ScreenCenter (320) aims at the top edge, and one at or above it aims at y
        // = 320.
        if (transform.position.y < ScreenCenter)
        {
            ScreenOffY = ScreenCenter - off_screen_padding / 2;
            EndPositionY = ScreenSize.y;
        }
        else
        {
            JellyRadius = JellyRadius * -1;
        }
       
        // This light tells the user an enemy is going to launch; the jelly itself is hidden until then.
        Light.SetActive(true);
        Light.GetComponent<SpriteRenderer>().color = ColorManager.GetJellyColor(EnemyColorId);
        // Body, eyes, bubbles and collider stay off until CompletedLaunch, so the enemy cannot be
        // hit or seen while only the light shows.
        GetComponent<SpriteRenderer>().enabled = false;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;

        // Fire the light (yoyo-ing glow and scale)
        Light.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        Vector3 punchScale = new Vector3(1.2f, 1.1f);
        Color32 m_colorWhite = new Color32(255, 255, 255, 0);

        // color
        Light.GetComponent<SpriteRenderer>().material.color = new Color32(255, 255, 255, 255);
        
        LightYoyo.Kill(false);
        LightPunch.Kill(false);
        GameObject.FindGameObjectWithTag("JellyCreationSound").GetComponent<AudioSource>().Play();
        // With a 1 s duration and 2 yoyo loops the light glows for about 2 s before launch.
        LightYoyo = Light.GetComponent<SpriteRenderer>().material.DOColor(m_colorWhite, EnemyLaunchTime).SetLoops(number_of_loops, LoopType.Yoyo);
        // The launch fires from the punch OnComplete, so killing LightPunch (as ResetEnemy does)
        // also cancels the launch.
        LightPunch = Light.transform.DOPunchScale(punchScale, EnemyLaunchTime, 10, 1).SetLoops(number_of_loops, LoopType.Yoyo).OnComplete(() =>
        {
            GetComponent<EnemyController>().CompletedLaunch(new Vector3(((ScreenOffRightX) * -1), EndPositionY));
        }); 
    }

	// On the launch complete, reset variables and let enemy move
    protected virtual void CompletedLaunch(Vector3 direction)
    {
        Light.SetActive(false);
        GetComponent<SpriteRenderer>().enabled = true;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;


        // In pac-man mode the bubbles stay hidden and speed is halved by the divider.
        if (!GameManager.instance.GetPacManMode())
            transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
        else
            fSpeedDivider = 0.5f;

        // Checked after the pac-man branch, so the frozen divider of 4 wins when both apply.
        if (GameManager.Frozen)
            fSpeedDivider = 4.0f;


        GetComponent<Collider2D>().enabled = true;

        // Add the force in the correct direction.
        rbRigidBody.AddForce((direction - transform.position) * 2, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Restores the magnet radius after a corner hit.
    /// </summary>
    private void Recollision()
    {
        OnCollisionCorner = false;
        // Restores the radius shrunk to 250 in OnCollisionEnter2D.
        JellyMagnet.radius = 900f;
    }

	// On hit
    // Make enemy shake from the hit and move it if it has just crashed into a corner.
    void OnCollisionEnter2D(Collision2D col) 
    {
        // Check if we are still pacman due the time delay.
        if (LastHittedObject != null && GameManager.instance.GetPacManMode() && LastHittedObject.layer == 16 && col.gameObject.layer == 18 && Vector3.Distance(transform.position, Player.transform.position) < 600)
        { 
            OnCollisionCorner = true;
            float destination_x, destination_y;

            // Pick the way back out of the corner from the location of the player.
            if ((transform.position.x > 0 && transform.position.y > ScreenSize.y / 2) || (transform.position.x < 0 && transform.position.y < ScreenSize.y / 2))
            {
                // Splits the field along a diagonal through the player's position to choose which
                // way out of the corner to push.
                if (Player.transform.position.y > Player.transform.position.x + ScreenSize.x / 2)
                {
                    destination_x = ScreenSize.x;
                    destination_y = 0;
                }
                else
                {
                    destination_x = -1 * ScreenSize.x;
                    destination_y = ScreenSize.y;
                }
            }

            else
            {
                if (Player.transform.position.y > Player.transform.position.x * -1 + ScreenSize.x / 2)
                {
                    destination_x = -1 * ScreenSize.x;
                    destination_y = 0;
                }
                else
                {
                    destination_x = ScreenSize.x;
                    destination_y = ScreenSize.y;
                }
            }

            // Shoot it back out of the corner. 
            gameObject.GetComponent<Rigidbody2D>().AddForce((new Vector3(destination_x, destination_y) - transform.position) * 700000, ForceMode2D.Impulse);

            // Shrink the jelly magnet collider temporarily for cleaner response to corner hit.
            JellyMagnet.radius = 250.0f;
            // After 0.35 s the radius returns to 900 and the corner flag clears.
            Invoke("Recollision", 0.35f);
        }

        LastHittedObject = col.gameObject;

        // Finishes the running shake first, so punches do not pile up on the scale.
        Shake.Complete();
        // Stretches along the axis where the other object is farther off: a side hit stretches in
        // x, a top or bottom hit in y.
        if (Mathf.Abs(col.gameObject.transform.position.x - transform.position.x) > Mathf.Abs(col.gameObject.transform.position.y - transform.position.y))
            Shake = (transform.DOPunchScale(new Vector3(scale + 0.3f, scale, scale), 0.35f, 4, 1));

        else
            Shake = (transform.DOPunchScale(new Vector3(scale, scale + 0.3f, scale), 0.35f, 4, 1));
    }

	// Electrecute
    // Flash the jelly black and back several times. 
    public void Electrecute()
    {
        ElectrecuteTween.Kill(false);
        // The default is flipped only around creating this tween, so the flashing runs even when
        // time is scaled or paused and other tweens are unaffected.
        DOTween.defaultTimeScaleIndependent = true;
        // Ten yoyo loops of 0.08 s flash between black and back for about 0.8 s.
        ElectrecuteTween = GetComponent<SpriteRenderer>().material.DOColor(new Color32(0, 0, 0, 255), 0.08f).SetLoops(10, LoopType.Yoyo);
        DOTween.defaultTimeScaleIndependent = false;
    }
}
