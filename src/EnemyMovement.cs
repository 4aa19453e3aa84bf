/*
 * Spawns and moves one enemy, diamond or orb body. StartEnemyMovement scales it, starts a looping
 * squash tween and launches it with an impulse; Enemy-tagged objects first show a flashing light,
 * with their sprites and collider hidden, and are launched only when the light tween ends.
 * FixedUpdate holds speed between minSpeed and maxSpeed (doubled in PacMan mode) unless a corner
 * escape is running, and Update pushes Enemy-tagged objects back when they leave the play area.
 * OnCollisionEnter2D punches the scale on each hit and, in PacMan mode, can fling the body toward
 * a corner while shrinking the player's magnet collider until Recollision restores it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QUADETRA.QUADETRAUtils;
using UnityEngine;
using DG.Tweening;

public class EnemyMovement : MonoBehaviour
{
	private Rigidbody2D rigidbody;
	private float percentage;
	private float scale;
	private float maxSpeed = 400f;
	private float minSpeed = 200f;
	/// <summary>
	/// The running hit punch tween; it is completed before a new one starts so punches don't stack
	/// on a stretched scale.
	/// </summary>
	Tween Shake;
	GameManager manager;
	float JellyRadius;
	float ColliderY;
	float ColliderX;
	Vector3 ScreenSpace;
	float ScreenCenter;
	Vector3 ScreenSize;
	/// <summary>
	/// Looping squash tween, killed at the start of each StartEnemyMovement so a restart doesn't
	/// layer a second loop.
	/// </summary>
	Tweener tScaler;
	public GameObject Light;
	GameObject LastHittedObject;
	public CircleCollider2D JellyMagnet;
	GameObject Player;
	/// <summary>
	/// True from a corner escape until Recollision runs 0.35 s later; while it is set, FixedUpdate
	/// skips clamping so the escape impulse isn't cut back to maxSpeed.
	/// </summary>
	bool OnCollisionCorner = false;
	Queue Collisions;
	Tweener LightPunch;
	Tweener LightYoyo;
	Tweener ElectrecuteTween;
	public Sprite[] OrbSprites;
	public int EnemyColor;
		 

void Start ()
	{
		rigidbody = GetComponent<Rigidbody2D> ();
		manager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent <GameManager>();
		Player = GameObject.FindGameObjectWithTag ("Player");
		// The magnet is the CircleCollider2D on the player's child at index 2; the corner escape
		// and Recollision change its radius.
		JellyMagnet = Player.transform.GetChild (2).gameObject.GetComponent<CircleCollider2D> ();
		ChangeSpeed (manager.GetMinSpeed (), manager.GetMaxSpeed ());
		ScreenSpace = manager.ScreenSize;
		ScreenCenter = manager.ScreenCenter;
		// Extents are half sizes; Update uses twice the X extent as a side margin.
		ColliderY = GetComponent<Collider2D>().bounds.extents.y;
		ColliderX = GetComponent<Collider2D>().bounds.extents.x;
	}
	public void SetJellyColor(int color){
		EnemyColor = color;
	}

	public void ChangeSpeed (float fMinSpeed, float fMaxSpeed)
	{
		minSpeed = fMinSpeed;
		maxSpeed = fMaxSpeed;
	}
	// Update is called once per frame
	void Update ()
	{
		if (gameObject.tag == "Enemy") {

			// Allowed area: x within ±ScreenSpace.x less two half widths, y between ScreenCenter
			// and the top less one half height. Example: ScreenSpace.x 540, ColliderX 30 gives x
			// from -480 to 480.
			if (transform.position.x < ((ScreenSpace.x * -1f) + (ColliderX * 2f)) || transform.position.x > (ScreenSpace.x - ColliderX * 2f) || transform.position.y < ScreenCenter || transform.position.y > (ScreenSpace.y - ColliderY)) {

				// ScreenSize is set in StartEnemyMovement; the impulse is applied on every frame
				// the body stays outside.
				rigidbody.AddForce ((new Vector3 (0,ScreenSize.y/2) - transform.position) * 1000, ForceMode2D.Impulse);

			 } 

		}
	}

	void FixedUpdate(){
		if (!OnCollisionCorner) {
			if (!manager.GetPacManMode ()) {
				// Clamping keeps the direction; a zero velocity normalizes to zero, so a resting
				// body stays at rest.
				if (rigidbody.velocity.magnitude > maxSpeed) {
					rigidbody.velocity = rigidbody.velocity.normalized * maxSpeed;
				} else if (rigidbody.velocity.magnitude < minSpeed) {
					rigidbody.velocity = rigidbody.velocity.normalized  * minSpeed;
				}

			} else {
				// PacMan mode doubles both limits, e.g. 200..400 becomes 400..800.
				if (rigidbody.velocity.magnitude > 2 * maxSpeed) {
					rigidbody.velocity = rigidbody.velocity.normalized  * 2 * maxSpeed;
				} else if (rigidbody.velocity.magnitude < 2 * minSpeed) {
					rigidbody.velocity = rigidbody.velocity.normalized  * 2 * minSpeed;
				}
			}
		}
	}
	/// <summary>
	/// Erstellt das Spawnen des Enemys (inkl Launchzeitpunkt)
	/// </summary>
	public void StartEnemyMovement(float EnemyLaunchTime, int nNumberOfLoops) { 

		// Overwrites the manager value; Update and the vertical target choice below read this 320.
		ScreenCenter = 320f;
		tScaler.Kill ();
		Sequence s = DOTween.Sequence ();
		// World position of the screen's top-right corner, used as the half-extent of the play
		// area.
		ScreenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
		Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();

		if (gameObject.tag == "Enemy") {

			if (SSManager.Instance.GetActiveSkinName() == "Rodrigo")
			{
				GetComponent<ReskinEnemy>().enabled = true;
			}
			else
			{
				GetComponent<ReskinEnemy>().enabled = false;
			}

			transform.localScale = new Vector3 (0.8f, 0.8f);
			float fJellyBaseScale = transform.localScale.y;
			// Squashes from (0.8, 0.8) to (0.875, 0.68) and back every 0.37 s, forever.
			tScaler = transform.DOScale (new Vector3 (fJellyBaseScale + 0.075f, fJellyBaseScale - 0.12f), 0.37f).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);

			float JelliesRadius = 60f+60;

			float TargetPositionY = 320f;
			float StartPositionY = ScreenSize.y + JelliesRadius / 2;
			// Launch aims at (-TargetPositionX, TargetPositionY). Example: ScreenSize.x 540 gives
			// TargetPositionX 420, so a right-side spawn heads toward x = -420.
			float TargetPositionX = ScreenSize.x - JelliesRadius;
			float StartPositionX = TargetPositionX - JelliesRadius;
			JellyRadius = GetComponent<Collider2D>().bounds.size.y;

			if (transform.position.x <= 0) {
				// Left-side spawn: TargetPositionX becomes -420 in the example, so the body heads
				// toward +420.
				TargetPositionX = (-1 * ScreenSize.x) + JelliesRadius;
				StartPositionX = TargetPositionX + JelliesRadius;
			}

			// Below the centre line the target is the screen top; otherwise it stays at y = 320.
			if (transform.position.y < ScreenCenter) {
				StartPositionY = ScreenCenter - JelliesRadius / 2;
				TargetPositionY = ScreenSize.y;
			} else {
				JellyRadius *= -1;
			}
				
				
				Light.SetActive(true);
				Light.GetComponent<SpriteRenderer>().color = ColorManager.GetJellyColor(EnemyColor);
				// During the warm-up only the light shows; body sprites and collider are off so
				// nothing can hit it.
				GetComponent<SpriteRenderer>().enabled = false;
				transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
				GetComponent<Collider2D>().enabled = false;
				Light.transform.localScale = new Vector3(1f,1f,1f);

				Vector3 EndScale = new Vector3(1.2f, 1.1f);
				Color32 ColorOfJellyBeforeLaunch = new Color32(255, 255, 255, 0);
				Light.GetComponent<SpriteRenderer>().material.color = new Color32(255,255,255,255);


				LightYoyo.Kill ();
				LightPunch.Kill ();

				if (SSManager.Instance.GetActiveSkinName() == "Rodrigo")
				{
					GameObject.FindGameObjectWithTag("RodrigoJellySound").GetComponent<AudioSource> ().Play ();
				}
				else
				{
					GameObject.FindGameObjectWithTag ("JellyCreationSound").GetComponent<AudioSource> ().Play ();
				}

				// Both tweens take EnemyLaunchTime per loop for nNumberOfLoops yoyo loops; only
				// the punch's OnComplete launches the body.
				LightYoyo = Light.GetComponent<SpriteRenderer> ().material.DOColor (ColorOfJellyBeforeLaunch, EnemyLaunchTime).SetLoops (nNumberOfLoops, LoopType.Yoyo);
				LightPunch = Light.transform.DOPunchScale (EndScale, EnemyLaunchTime, 10, 1).SetLoops (nNumberOfLoops, LoopType.Yoyo)
				             .OnComplete (() => {
					Light.SetActive (false);
					GetComponent<SpriteRenderer> ().enabled = true;
					transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
					if (!manager.GetPacManMode ()) {
						// The child at index 2 stays hidden in PacMan mode.
						transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
					}
					GetComponent<Collider2D> ().enabled = true;
					// Force grows with distance: from (420, 800) toward (-420, 320) it is (-1680,
					// -960).
					rigidBody.AddForce ((new Vector3 (TargetPositionX * -1, TargetPositionY) - transform.position) * 2, ForceMode2D.Impulse);

				});
		}

		else {

			if (tag == "Diamond") {

				transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			
			} else {
				// The active skin name picks an OrbSprites entry (indices 0 to 5) and sometimes a
				// tint; the fallback uses entry 1 and keeps the current colour.
				if (tag == "Orb") {
					SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer> ();
					if (SSManager.Instance.GetActiveSkinName ().Equals ("Morgan Plankton")) {
						spriteRenderer.color = ColorManager.White;
						spriteRenderer.sprite = OrbSprites [0];
					} else if (SSManager.Instance.GetActiveSkinName ().Equals ("Stephan Plankton")) {
						spriteRenderer.color = ColorManager.White;
						spriteRenderer.sprite = OrbSprites [2];
					} else if (SSManager.Instance.GetActiveSkinName ().Equals ("Planktons vs Zombies")) {
						spriteRenderer.color = ColorManager.White;
						spriteRenderer.sprite = OrbSprites [3];
					} else if (SSManager.Instance.GetActiveSkinName ().Equals ("Phill Gates")) {
						spriteRenderer.color = ColorManager.White;
						spriteRenderer.sprite = OrbSprites [4];
					} else if (SSManager.Instance.GetActiveSkinName ().Equals ("Grumpy Plankton") || SSManager.Instance.GetActiveSkinName ().Equals ("Fuzzy P.")) {
						spriteRenderer.color = ColorManager.White;
						spriteRenderer.sprite = OrbSprites [5];

					} else if (SSManager.Instance.GetActiveSkinName ().Equals ("Kill Phill")) {
						spriteRenderer.color = ColorManager.Yellow;
						spriteRenderer.sprite = OrbSprites [1];
					} else {
						spriteRenderer.sprite = OrbSprites [1];
					}
				}

				transform.localScale = new Vector3 (2f, 2f, 2f);

				}

			float fOrbBaseScale = transform.localScale.y;
			// Same squash loop as enemies, around a base of 1.3 or 2.
			tScaler = transform.DOScale (new Vector3 (fOrbBaseScale + 0.075f, fOrbBaseScale - 0.12f), 0.37f).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		
			GameObject Player = GameObject.FindGameObjectWithTag ("Player");
			float Ypos = ScreenSize.y + 500;
			float Xpos = ScreenSize.x;

			// Aims away from the player: at y = 0 if the player is above, else 500 above the top;
			// at -ScreenSize.x if the player is to the right.
			if (Player.transform.position.y > transform.position.y) {

				Ypos = 0;
			}

			if (Player.transform.position.x > transform.position.x) {
				Xpos *= -1;
			}
		
			rigidBody.AddForce ((new Vector3 (Xpos, Ypos) - transform.position) * 2, ForceMode2D.Impulse);
		}


	}

	public void EvadeCollision(){
		if (LastHittedObject.tag == "Player") {
			
		}
	}

	/// <summary>
	/// Runs 0.35 s after a corner escape to re-enable clamping and restore the magnet radius to
	/// 900.
	/// </summary>
	void Recollision()
	{
		OnCollisionCorner = false;
		JellyMagnet.radius = 900;
	}

	void OnCollisionEnter2D (Collision2D col)
	{
		// Escape only in PacMan mode, within 600 units of the player, when the previous hit was on
		// layer 16 and this one is on layer 18.
		if ((LastHittedObject != null) && manager.GetPacManMode () && LastHittedObject.layer == 16 && col.gameObject.layer == 18 && Vector3.Distance (transform.position, Player.transform.position) < 600) {
			OnCollisionCorner = true;
			float X, Y;

			// The enemy's quadrant, split at x = 0 and y = ScreenSize.y / 2, picks which diagonal
			// line the player's position is tested against; the side it falls on selects one of
			// the four corners.
			if ((transform.position.x > 0 && transform.position.y > (ScreenSize.y / 2)) || (transform.position.x < 0 && transform.position.y < ScreenSize.y / 2)) {
				if (Player.transform.position.y > Player.transform.position.x + ScreenSize.x / 2) {
					X = ScreenSize.x;
					Y = 0;
				} else {
					X = -1f * ScreenSize.x;
					Y = ScreenSize.y;
				}
			} else {
				if (Player.transform.position.y > ((Player.transform.position.x * -1) + ScreenSize.x / 2)) {
					X = -1f * ScreenSize.x;
					Y = 0;
				} else {
					X = ScreenSize.x;
					Y = ScreenSize.y;
				}
			}
		

			this.gameObject.GetComponent <Rigidbody2D> ().AddForce ((new Vector3 (X, Y) - transform.position) * 700000, ForceMode2D.Impulse);
				 
			// Magnet stays at 250 until Recollision.
			JellyMagnet.radius = 250;

			Invoke ("Recollision", 0.35f);

		}
		// Stored after the escape test so the next collision compares against this object.
		LastHittedObject = col.gameObject;

		Shake.Complete ();
		//shake if the collision is straight to check wether collision is sideways or vertical eg. to the snake head
		if (Mathf.Abs (col.gameObject.transform.position.x - transform.position.x) > Mathf.Abs (col.gameObject.transform.position.y - transform.position.y)) {
			// The axis with the larger offset to the other object gets 0.3 extra punch, so a
			// sideways hit stretches X.
			Shake = transform.DOPunchScale (new Vector3 (scale + 0.3f, scale, scale), 0.35f, 4, 1f);
		} else {
			Shake = transform.DOPunchScale (new Vector3 (scale, scale + 0.3f, scale), 0.35f, 4, 1f);
		}
	}

	public void Electrecute()
	{
		ElectrecuteTween.Kill ();

		// Only tweens created while this is true ignore Time.timeScale, so the flash (10 loops of
		// 0.08 s to black) runs even when time is slowed, and later tweens keep the default.
		DOTween.defaultTimeScaleIndependent = true;

		ElectrecuteTween = GetComponent<SpriteRenderer> ().material.DOColor (new Color32 (0, 0, 0, 255), 0.08f).SetLoops (10, LoopType.Yoyo);

		DOTween.defaultTimeScaleIndependent = false;

	}
}
