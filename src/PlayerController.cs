/*
 * Drives the player's collisions and the death and revive flow. OnTriggerEnter2D sorts each
 * trigger by tag: orbs add score and play a sound, ice freezes the world for five seconds,
 * diamonds fly to the score icon, a switch starts a timed pac-man mode, and enemies are either
 * eaten in that mode or hurt the player. The first enemy hit in a run goes through
 * DeathBeforeRevive, and the revive timer's static events then lead to FinishedRevive or GameOver.
 * A second hit before GameOver resets the death count ends the run directly. Delayed steps are
 * scheduled with Invoke by method name, so renaming any of those methods stops them from running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using QUADETRA;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using QUADETRA.QUADETRAEventerBus;

public class PlayerController : MonoBehaviour {

	public float PacManModeLength = 4f;

	/// <summary>
	/// Bounds for the random gap between character voice sounds; Random.Range(int, int) excludes
	/// the upper bound, so the gap is 20 to 29 orbs.
	/// </summary>
	private const int MIN_SOUND_INTERVAL = 20;
	private const int MAX_SOUND_INTERVAL = 30;

	private Vector3 DiamondScorePosition;
	public GameObject ScoreFloater;
	/// <summary>
	/// Enemies eaten during the current pac-man mode, passed to DestroyMushroom as a running count
	/// and reset in StopPacManMode.
	/// </summary>
	private int JellyKilled;
	private bool PacmanModeEnabled;

	public GameObject JellyParticles;

	public bool GodMode;

	public GameObject TransformParticles;

	public PolygonCollider2D[] pcCollider;

	private GameObject Particles;

	private GameObject DiamondScore;

	/// <summary>
	/// Jelly death particles in spawn order; each entry is paired with one delayed DestroyParticle
	/// call, so they are recycled oldest first.
	/// </summary>
	private Queue ParticlesQueue;

	private Animator Diamond;

	/// <summary>
	/// Static, so the orb count toward the next voice sound is shared by every instance and
	/// survives a scene reload until GameOver resets it.
	/// </summary>
	private static int nSoundConter;

	/// <summary>
	/// Zero until the first enemy hit of a run; while it is nonzero, any further hit ends the game.
	/// Only GameOver sets it back to zero.
	/// </summary>
	private int nDeathCounter;

	private GameObject ElectrefyingJelly;

	private bool bIsRevived;

	private bool KilledJelly = true;

	public GameObject ReviveParticles;

	private GameObject ReviveParticlestoRecycle;

	public GameObject DeadCat;

	public Sprite LightSprite;

	/// <summary>
	/// The revive cost is a random 20–25% of the score, rounded and capped at MAX_REVIVE_COST;
	/// scores at or below REVIVE_MIN_SCORE get no revive offer.
	/// </summary>
	private float REVIVE_COST_RANDOM_MIN = 0.2f;

	private float REVIVE_COST_RANDOM_MAX = 0.25f;

	private float MAX_REVIVE_COST = 15f;

    private float REVIVE_MIN_SCORE = 15f;

	public GameObject DiamondPrefab;

	private static int SoundInterval = MIN_SOUND_INTERVAL;

	public Tweener DiamondPunch;

	public ReviveTimer TimerButton;

	/// <summary>
	/// Static flag that PlayerEventHandler reads on LevelEnd to choose the electric disappear
	/// animation, and clears on Tutorial.
	/// </summary>
	public static bool DidReviveForPlayerEventHandler;

	private int DiamondsSpawnedAfterBossKilled;

	/// <summary>
	/// Subscribed to static events, removed again in OnDestroy.
	/// </summary>
	void Awake()
	{
		ReviveTimer.TimerClicked += HandleTimerClicked;
		ReviveTimer.TimerFinished += GameOver;
		ReviveTimer.TimerFinished += StopJellyRepel;
	}

	void OnDestroy()
	{
		ReviveTimer.TimerClicked -= HandleTimerClicked;
		ReviveTimer.TimerFinished -= GameOver;
		ReviveTimer.TimerFinished -= StopJellyRepel;
	}

	void Start () {

		DiamondScorePosition = GameObject.FindGameObjectWithTag ("DiamondScoreImage").transform.position;

		DiamondScore = GameObject.FindGameObjectWithTag ("DiamondScoreImage");

		ParticlesQueue = new Queue ();

		Diamond = GameObject.FindGameObjectWithTag ("DiamondScoreImage").GetComponent<Animator> ();

		// Random first gap before a voice sound, between 20 and 29 orbs.
		SoundInterval = UnityEngine.Random.Range (MIN_SOUND_INTERVAL, MAX_SOUND_INTERVAL);

	}

	public void BackFromPacMan()
	{

		GetComponent<SpriteRenderer> ().color = ColorManager.White; 

	}

	public void ChangeCollider()
	{
		// Flips both colliders, so calls must come in pairs (pac-man start and end) to return to
		// the normal shape.
		pcCollider [0].enabled = !pcCollider [0].enabled;
		pcCollider [1].enabled = !pcCollider [1].enabled;
	}

	void OnTriggerEnter2D(Collider2D other) 
	{

		switch (other.gameObject.tag) {

		case "Orb":

			// One skin counts its orbs in a separate statistic.
			if (SSManager.Instance.GetActiveSkinName ().Equals ("Fuzzy P.")) {
				PL_Prefs.FurrBallsEaten++;
			} else {
				PL_Prefs.OrbsEaten++;
			}
			SSCharacterUnlock.instance.CheckInGameAchievementReached ();

			nSoundConter++;
			// Example: with SoundInterval 23, the 23rd orb plays the character voice, and the
			// count restarts from zero with a new random interval; every other orb plays the plain
			// eat sound.
			if (nSoundConter % SoundInterval == 0)
			{
				GameObject.FindGameObjectWithTag("SoundManager").GetComponent<CharacterSounds>().PlayCharacterSound();
				SoundInterval = UnityEngine.Random.Range (MIN_SOUND_INTERVAL, MAX_SOUND_INTERVAL);
				nSoundConter = 0;
			}
			else
			{
				GameObject.FindGameObjectWithTag("EatOrbSound").GetComponent<AudioSource>().Play();
			}

			GameManager.instance.AddScore (other.transform.position, 1, false);

			GameManager.instance.DestroyCollectable(other.gameObject);

			EventerBus.Instance.FireEventer (new OrbCollectedEventer ());


			
			break;

		case "Ice":
			

			GameManager.instance.DestroyCollectable(other.gameObject);

			GameManager.Frozen = true;
			// Unfreeze runs after five seconds, clears the flag and fires the melt event.
			Invoke("Unfreeze",5);

			EventerBus.Instance.FireEventer (new IceCollectedEventer ());

			break;

		case "Diamond":
			
			GameObject.FindGameObjectWithTag("EatDiamondSound").GetComponent<AudioSource>().Play();
			// Moving the diamond to the Score sorting layer draws it over the world while it flies
			// to the icon in 0.2 seconds.
			other.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Score";
			other.transform.DOMove(DiamondScorePosition, 0.2f).OnComplete(delegate {
				GameManager.instance.DestroyCollectable(other.gameObject);

				EventerBus.Instance.FireEventer (new DiamondCollectedEventer ());

				// Any punch still running is killed and the scale reset to 1 before a new one
				// starts, so overlapping pickups don't stack scale; the punch strength works out
				// to 1.1 on each axis.
				DiamondPunch.Kill();
				DiamondScore.transform.localScale = new Vector3(1f,1f,1f);
				float punch = DiamondScore.transform.localScale.x + 0.1f;
				DiamondPunch = DiamondScore.transform.DOPunchScale(new Vector3(punch,punch,punch),0.5f,1,1f).OnComplete(delegate
				{
					DiamondScore.transform.localScale = new Vector3(1f,1f,1f);
					if(Diamond != null)
					{	
						Diamond.SetTrigger("Shine");
					}						
				});		
			});
			break;

		case "Switch":		

			EventerBus.Instance.FireEventer (new DanceStoppedEventer (true));

			PL_Prefs.CherriesEaten++;

			GameObject.FindGameObjectWithTag ("PacManOrbSound").GetComponent<AudioSource> ().Play ();

			// A switch taken while the mode is on restarts its full length instead of starting it
			// again, so start and end stay paired.
			if (PacmanModeEnabled)
				CancelInvoke ("StopPacManMode");
			else
				EventerBus.Instance.FireEventer (new PacManModeStartEventer ());

			PacmanModeEnabled = true;

			Invoke ("StopPacManMode",PacManModeLength);

			// Only one Particles reference is kept, so a second switch within 2s recycles the
			// earlier particles now and drops their pending recycle.
			if (IsInvoking ("DestroySwitchParticles")) {
				CancelInvoke ("DestroySwitchParticles");
				DestroySwitchParticles ();
			}
			// Switch particles are parented to the player and offset 250 units up, so they follow
			// the player until DestroySwitchParticles recycles them.
			Particles = ObjectPool.Spawn (TransformParticles);
			Particles.transform.SetParent(this.transform);
			Particles.transform.localPosition = new Vector3 (0f, 250f);
			Particles.GetComponent<ParticleSystem> ().startColor = ColorManager.GetColor(); 
			Particles.GetComponent<ParticleSystem> ().Play ();

			Invoke ("DestroySwitchParticles", 2f);

			GameManager.instance.DestroyCollectable(other.gameObject);
			SSCharacterUnlock.instance.CheckInGameAchievementReached ();
			break;
		default:		

			if(other.tag == "Enemy" || other.tag == "EnemyBoss")
			{			

				if (PacmanModeEnabled)
				{				

					Color32 JelColor = ColorManager.GetJellyColor (other.gameObject.GetComponent<EnemyController> ().EnemyColorId);

					// Only red, green and blue are compared with the second jelly color; alpha is
					// ignored.
					if(	JelColor.r == ColorManager.JellyColors[1].r && 
						JelColor.g == ColorManager.JellyColors[1].g &&
						JelColor.b == ColorManager.JellyColors[1].b)
					PL_Prefs.EnemyBlueJellyEaten++;
					
					if (other.tag == "EnemyBoss")
					{
						// Starts a diamond at once and then one every 0.2 seconds; SpawnDiamond
						// cancels the repeat after the fifth, at about 0.8 seconds.
						InvokeRepeating("SpawnDiamond",0f,0.2f);

						EventerBus.Instance.FireEventer (new DanceStoppedEventer (true));

						GameManager.instance.BossSpawned = false;

					}

					GameObject.FindGameObjectWithTag("JellyFishDeathSound").GetComponent<AudioSource>().Play();

					JellyKilled ++;

					GameObject particles = ObjectPool.Spawn (JellyParticles,other.transform.position);
					ParticlesQueue.Enqueue (particles);
					particles.GetComponent<ParticleSystem> ().startColor = ColorManager.GetJellyColorPale (other.gameObject.GetComponent<EnemyController> ().EnemyColorId);
					// Each kill schedules its own recycle with the same 1.1 second delay, so the
					// Dequeue in DestroyParticle always takes the oldest particles.
					Invoke ("DestroyParticle", 1.1f);

					GameManager.instance.DestroyMushroom(other.gameObject,JellyKilled,true);

					SSCharacterUnlock.instance.CheckInGameAchievementReached ();

				} 
				else 
				{
					if (!GodMode)
					{
						if (GameManager.instance.IsGamePlaying())
						{
							// The first hit leaves the run open for a revive; the enemy is
							// electrified either way.
							if(nDeathCounter == 0)
							{
								nDeathCounter++;
								DeathBeforeRevive(other);
							}
							else
							{	
								GameOver();
								other.gameObject.transform.GetChild(1).GetComponent<EnemyEventHandler>().EnemyElectrefy();
							}

						}
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Puts the player into the dying state that can still be revived. Swipes stop and the second
	/// collider is turned off, so other enemies don't register hits during the wait. The enemy is
	/// stored so FinishedRevive can stop its electricity, and the electric overlay (child 1) is
	/// tinted with the skin's plankton color.
	/// </summary>
	void DeathBeforeRevive(Collider2D other)
	{
		bIsRevived = true;

		ElectrefyingJelly = other.gameObject;

		SwipeManager.instance.StopSwipes();

		pcCollider[1].enabled = false;

		other.gameObject.transform.GetChild(1).GetComponent<EnemyEventHandler>().EnemyElectrefy();

		this.GetComponent<Animator> ().SetTrigger ("Burn");

		GameObject.FindGameObjectWithTag("PlanktonDeathSound").GetComponent<AudioSource>().Play();

		GameObject electric = transform.GetChild (1).gameObject;

		electric.GetComponent<SpriteRenderer> ().enabled = true;

		electric.GetComponent<SpriteRenderer> ().color = GameObject.FindGameObjectWithTag("PlayerEventHandler").GetComponent<PlayerEventHandler>().GetColorOfPlankton();

		electric.GetComponent<Animator> ().SetTrigger ("Die");

	}

	private void HandleTimerClicked()
	{
		// The diamond balance lives only in the score label's text, so it is parsed, reduced and
		// saved back under the "Diamond" key. Example: 12 diamonds and a cost of 8 leave "4".
		float ReviveCost = TimerButton.GetReviveCost ();
		if (int.Parse (GameManager.instance.tDiamondsScore.text) >= TimerButton.GetReviveCost ())
		{
			GameManager.instance.tDiamondsScore.text = (int.Parse (GameManager.instance.tDiamondsScore.text) - ReviveCost).ToString ();
			ExtendedPlayerPrefs.SetInt ("Diamond", int.Parse (GameManager.instance.tDiamondsScore.text));
			TimerButton.StopTimer (false, false);
			FinishedRevive (true);
		}
		else
			TimerButton.StopTimer (true, false);	
		
	}

	/// <summary>
	/// Ends the run. It stops the timer, clears the revive state and the death and sound counters,
	/// restores swipes and the collider, and disables this component; the Tutorial event handler
	/// enables it again for the next run.
	/// </summary>
	public void GameOver()
	{

		TimerButton.StopTimer (false, true);

		EventerBus.Instance.FireEventer (new DanceStoppedEventer (true));

		bIsRevived = false;

		SwipeManager.instance.StartSwipes();

		this.transform.GetChild(2).gameObject.SetActive(false);

		nDeathCounter = 0;

		SoundInterval = UnityEngine.Random.Range (MIN_SOUND_INTERVAL, MAX_SOUND_INTERVAL);

		nSoundConter = 0;

		GameManager.instance.SetGameEnd();

		EventerBus.Instance.FireEventer (new LevelEndEventer ());

		StopJellyRepel ();

		this.enabled = false;

	}

	/// <summary>
	/// Called repeatedly by InvokeRepeating after a boss is eaten; the counter resets to zero on
	/// the fifth call so the next boss kill also gives five diamonds.
	/// </summary>
	void SpawnDiamond()
	{
		DiamondsSpawnedAfterBossKilled++;

		GameManager.instance.Spawn (DiamondPrefab, this.transform.position);

		if (DiamondsSpawnedAfterBossKilled == 5) {

			DiamondsSpawnedAfterBossKilled = 0;

			CancelInvoke ("SpawnDiamond");

		}

	}

	public bool IsRevived()
	{
		return bIsRevived;
	}


	void HandleDiamond(Transform DiamondTransform)
	{
		GameObject.FindGameObjectWithTag("EatDiamondSound").GetComponent<AudioSource>().Play();
		DiamondTransform.transform.GetComponent<SpriteRenderer>().sortingLayerName = "Score";
		DiamondTransform.transform.DOMove(DiamondScorePosition, 0.2f).OnComplete(delegate {
			GameManager.instance.DestroyCollectable(DiamondTransform.gameObject);

			EventerBus.Instance.FireEventer (new DiamondCollectedEventer ());


			DiamondPunch.Kill();
			DiamondScore.transform.localScale = new Vector3(1f,1f,1f);
			float punch = DiamondScore.transform.localScale.x + 0.1f;
			DiamondPunch = DiamondScore.transform.DOPunchScale(new Vector3(punch,punch,punch),0.5f,1,1f).OnComplete(delegate
			{
				DiamondScore.transform.localScale = new Vector3(1f,1f,1f);
				if(Diamond != null)
				{	
					Diamond.SetTrigger("Shine");
				}						
			});

		});
	}

	public void FinishedRevive(bool DoRevive = false)
	{
		// A revive happens when the player paid for it or when one particular skin is active;
		// otherwise a score at or below 15 ends the game, and higher scores start the revive
		// timer.
		if (SSManager.Instance.GetActiveSkinName().Equals("Fuzzy P.") || DoRevive)
		{	
			EventerBus.Instance.FireEventer (new DanceStoppedEventer (true));

			transform.GetChild(1).GetComponent<SpriteRenderer> ().enabled = false;

			GameObject.FindGameObjectWithTag("HolySound").GetComponent<AudioSource>().Play();

			// The two yoyo loops of the 0.75 second punch below add up to this 1.5 seconds, which
			// is also when StopJellyRepel restores swipes and the collider.
			float ReviveTime = 1.5f;

			ElectrefyingJelly.transform.GetChild(1).GetComponent<EnemyEventHandler>().StopElectricityAfterRevive();

			GameObject electric = transform.GetChild (1).gameObject;
			electric.GetComponent<SpriteRenderer> ().enabled = false;

			// Child 2 stays active during the revive and is turned off again by StopJellyRepel
			// unless pac-man mode is on.
			transform.GetChild(2).gameObject.SetActive(true);

			Invoke ("StopJellyRepel", ReviveTime);

			Vector3 ScaleVect = new Vector3 (1.2f, 1.1f);

			ReviveParticlestoRecycle = ObjectPool.Spawn (ReviveParticles, this.transform.position);

			// Child 6 is a glow sprite that starts in the skin's color, fades toward a fixed light
			// color and back over the revive, and is hidden again when the punch completes.
			this.transform.GetChild (6).GetComponent<SpriteRenderer> ().enabled = true;

			DidReviveForPlayerEventHandler = true;

			if (SSManager.Instance.GetActiveSkinName () == "Fuzzy P.") {
				this.transform.GetChild (6).GetComponent<SpriteRenderer> ().color = new Color32 (231, 223, 207, 255);
			} else {
				this.transform.GetChild (6).GetComponent<SpriteRenderer> ().color = SSManager.Instance.skinsArr [SSManager.Instance.GetActiveSkinIndex ()].skinInfo.title.color;
			}
			this.transform.GetChild (6).GetComponent<SpriteRenderer> ().material.DOColor (new Color32(231,223,207,255), ReviveTime / 2).SetLoops(2,LoopType.Yoyo);

			this.transform.DOPunchScale (ScaleVect, ReviveTime / 2, 10, 1f).SetLoops(2,LoopType.Yoyo).OnComplete (delegate {
				GetComponent<SpriteRenderer>().enabled = true;
				this.GetComponent<Animator> ().SetTrigger ("Play");

				this.transform.GetChild (6).GetComponent<SpriteRenderer> ().enabled = false;
				this.transform.GetChild (6).GetComponent<SpriteRenderer> ().color = new Color32 (231, 223, 207, 255);
				this.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
			});

		}
		else if(int.Parse(GameManager.instance.GameScore.text) <= REVIVE_MIN_SCORE)
		{
			GameOver ();
		}
		else
		{
			// Example: score 40 gives a random cost between 8 and 10, rounded; score 100 gives 20
			// to 25, clamped to 15. The timer is started with that cost and 4 seconds.
			TimerButton.StartTimer((int)Mathf.Clamp((Mathf.RoundToInt(UnityEngine.Random.Range(REVIVE_COST_RANDOM_MIN*int.Parse(GameManager.instance.GameScore.text),REVIVE_COST_RANDOM_MAX*int.Parse(GameManager.instance.GameScore.text)))),0,MAX_REVIVE_COST),4f);
		}
	}

	public void Unfreeze()
	{		
		EventerBus.Instance.FireEventer (new WorldMeltEventer ());
		GameManager.instance.SpecialCollectableCollected();
		GameManager.Frozen = false;
	}

	private void StopJellyRepel()
	{
		// Child 2 is left on while pac-man mode is still active, since that mode turns it on too.
		if(!GameManager.instance.GetPacManMode())
		{
			this.transform.GetChild(2).gameObject.SetActive(false);
		}
		SwipeManager.instance.StartSwipes();
		// Restores the collider that DeathBeforeRevive turned off; this also runs when the revive
		// timer runs out.
		pcCollider[1].enabled = true;
	}

	public void DestroySwitchParticles()
	{
		// Recycles only the latest switch particles; the Switch case recycles earlier ones itself
		// before it spawns new ones.
		ObjectPoolExtensions.Recycle (Particles);

	}

	public void DestroyParticle()
	{		

		ObjectPoolExtensions.Recycle ((GameObject)ParticlesQueue.Dequeue ());
	}

	public void GodModeSwitch()
	{
		GodMode = !GodMode;
	}

	private void StopPacManMode()
	{
		
		// Resets the kill count so the next pac-man mode starts counting from zero again.
		JellyKilled = 0;
		PacmanModeEnabled = false;
		EventerBus.Instance.FireEventer (new PacManModeEndEventer ());
	
	}



}
