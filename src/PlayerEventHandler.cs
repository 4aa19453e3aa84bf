/*
 * Reacts to game events on the bus by changing the player's look and state. Tutorial resets the
 * player for a new run: scale, a looping squash tween, sprites, controller, swipes and start
 * position. PacManModeStart and PacManModeEnd switch animations, color and colliders; since
 * ChangeCollider toggles, each start must be followed by one end. LevelEnd stops the tweens, plays
 * the jelly disappearing with the electric version after a revive, and fires
 * DisappearJellyEventer. GetColorOfPlankton gives the skin tone used to tint the player and the
 * electric effects.
 */
using UnityEngine;
using DG.Tweening;
using QUADETRA.QUADETRAEventerBus;

public class PlayerEventHandler : EventerHandler
{
	
	private Vector3 StartPosition;

	public GameObject Player;

	public GameObject ElectricJelly;

	private Color32 PlayerColor;

	private Color32 BeforeColor;

	/// <summary>
	/// Looping idle squash tween, killed before a new one starts on Tutorial and when the level
	/// ends.
	/// </summary>
	private Tweener tScaler;

	public Transform JellyMagnet;
	public Transform PacManMagnet;

	private Tweener JellyMagnetTween;
	private Tweener PacManMagnetTween;

	public GameObject JellyMagnetOuter;

	public override void HandleEventer (IEventer eventer)
	{
		switch (eventer.Type)
		{

			case EventerType.Tutorial:

				// Clears the revive flag left by the last run so LevelEnd picks the plain
				// disappear animation unless a revive happens again.
				PlayerController.DidReviveForPlayerEventHandler = false;

				Player.GetComponent<SwipeManager>().ResetSwipe();

				Player.transform.localScale = new Vector3(0.5f,0.5f);
				float PlayerDefY = Player.transform.localScale.y;
				Player.GetComponent<SpriteRenderer>().color = ColorManager.White;

				tScaler.Kill();
				// With the scale set to 0.5, the tween squashes toward (0.545, 0.42) over 0.37
				// seconds and back, looping without end.
				tScaler = Player.transform.DOScale(new Vector3(PlayerDefY+0.045f,PlayerDefY-0.08f), 0.37f).SetEase(Ease.InOutQuad).SetLoops(-1,LoopType.Yoyo);


				Player.GetComponent<SwipeManager>().BackFromPacMan();

				Player.GetComponent<ReSkinAnimation>().LoadSpriteSheet();

				Player.GetComponent<SpriteRenderer>().enabled = true;

				Player.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;

				Player.GetComponent<PlayerController>().enabled = true;

				// After a game over the animator rests in the GameOverPlankton state, so it is
				// triggered back to Play.
				if (Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GameOverPlankton"))
				{
					Player.GetComponent<Animator>().SetTrigger("Play");
				}

				Player.GetComponent<SwipeManager>().enabled = true;

				StartPosition = new Vector3(0f,500f);

				Player.transform.position = StartPosition;

				// The hinge object is moved together with the player so both start at the same
				// point.
				GameObject.FindGameObjectWithTag("PlanktonHinge").transform.position = StartPosition;

				break;


			case EventerType.PacManModeStart:	

				GameObject.FindGameObjectWithTag("MonsterEvolveSound").GetComponent<AudioSource>().Play();

				Player.transform.GetChild(2).gameObject.SetActive(true);

				Player.GetComponent<Animator>().SetTrigger("FlezetOn");
				Player.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("Flezet");
				Player.GetComponent<SpriteRenderer>().color = GetColorOfPlankton();
				// Toggles to the pac-man collider; the matching toggle in PacManModeEnd switches
				// back.
				Player.GetComponent<PlayerController>().ChangeCollider();
				Player.GetComponent<SwipeManager>().ChangeToPacMan();

				break;

			case EventerType.PacManModeEnd:
				
				GameObject.FindGameObjectWithTag("MonsterDevolveSound").GetComponent<AudioSource>().Play();

				JellyMagnetTween.Kill();

				// Sets the jelly magnet's scale back to 1 after its tween is killed.
				JellyMagnet.localScale = new Vector3 (1f, 1f, 1f);

				Player.GetComponent<Animator> ().SetTrigger ("FlezetOff");
				Player.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("NotFlezet");
				Player.GetComponent<PlayerController> ().ChangeCollider ();
				Player.GetComponent<SwipeManager> ().BackFromPacMan ();
				Player.transform.GetChild (2).gameObject.SetActive (false);
				break;

			case EventerType.NewHighScore:				
				break;

			case EventerType.LevelEnd:

				PacManMagnetTween.Kill();
				JellyMagnetTween.Kill();

				PacManMagnet.localScale = new Vector3(1f,1f,1f);
				JellyMagnet.localScale = new Vector3(1f,1f,1f);

				tScaler.Kill();

				Player.GetComponent<SwipeManager>().enabled = false;

				ElectricJelly.GetComponent<SpriteRenderer>().enabled = true;
				ElectricJelly.GetComponent<SpriteRenderer>().color = GetColorOfPlankton();
				// The static flag is true when FinishedRevive ran during this run.
				if (PlayerController.DidReviveForPlayerEventHandler)
				{
					GameObject.FindGameObjectWithTag("PlanktonDeathSound").GetComponent<AudioSource>().Play();
					ElectricJelly.GetComponent<Animator>().SetTrigger("DisappearElectric");
				}
				else
				{
					ElectricJelly.GetComponent<Animator>().SetTrigger("Disappear");
				}
				EventerBus.Instance.FireEventer(new DisappearJellyEventer());

				 
			break;
		}
	}

	/// <summary>
	/// Returns a fixed skin tone for the skin titles listed and otherwise the color of the skin's
	/// title, which is found by the active skin index. The first value is always replaced by one of
	/// the branches.
	/// </summary>
	public Color32 GetColorOfPlankton()
	{
		Color32 color = new Color32 (255, 255, 255, 255);

		string name = SSManager.Instance.skinsArr [SSManager.Instance.GetActiveSkinIndex ()].skinInfo.title.text;

		if (name.Equals ("Borscht") || name.Equals ("Joan Plankoway") || name.Equals ("Hairy Plankton")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else if (name.Equals ("Dark Vader")) {
		
			color = new Color32 (70, 71, 71, 255);
		
		} else if (name.Equals ("Kiano East")) {
		
			color = new Color32 (202, 145, 123, 255);
		
		} else if (name.Equals ("David Plankton")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else if (name.Equals ("Dragon Mall P")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else if (name.Equals ("Plankstone")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else if (name.Equals ("PP8")) {
		
			color = new Color32 (165, 169, 169, 255);
		
		} else if (name.Equals ("Morgan Plankton")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else if (name.Equals ("Stephan Plankton")) {
		
			color = new Color32 (196, 151, 141, 255);
		
		} else if (name.Equals ("Fuzzy P.")) {
		
			color = new Color32 (188, 165, 134, 255);
		
		} else if (name.Equals ("Phill Gates")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else if (name.Equals ("Rodrigo")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else if (name.Equals ("Fartman")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else if (name.Equals ("Grumpy Plankton")) {
		
			color = new Color32 (216, 191, 175, 255);
		
		} else if (name.Equals ("Wingman")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else if (name.Equals ("Bubble Plankton")) {
		
			color = new Color32 (255, 217, 182, 255);
		
		} else if (name.Equals ("Princess Plankton")) {
		
			color = new Color32 (249, 217, 199, 255);
		
		} else {
		
			color = SSManager.Instance.skinsArr [SSManager.Instance.GetActiveSkinIndex ()].skinInfo.title.color;
		
		}

		return color;
	}
}
