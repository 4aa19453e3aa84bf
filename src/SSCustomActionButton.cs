/*
 * Handles the shop actions for the selected skin: playing with it, refusing a locked one, buying
 * it with diamonds, buying it through in-app purchases, and testing whether its achievement has
 * been reached. Most methods call the matching SSActionButton base override first, then update
 * scene objects found by tag, such as menu canvases, counters and sounds. The selected skin is
 * read each time from the SSManager singleton's skinsArr at SS_CurrentSkinIndex. Purchase start
 * and end are signalled through two static events. The next skin in the diamond unlock sequence is
 * kept in NextCharacter and stored under the "LastChar" key.
 */
using System;
using Prime31;
using QUADETRA;
using QUADETRA.QUADETRAUtils;
using QUADETRAUtils = QUADETRA.QUADETRAUtils;
using QUADETRAExtendedPlayerPrefs = QUADETRA.QUADETRAExtendedPlayerPrefs;
using POAIAP = QUADETRA.POAIAP;
using UnityEngine;
using UnityEngine.UI;

public class SSCustomActionButton : SSActionButton
{
	/// <summary>
	/// Raised by InAppPurhaseEnded, which every purchase callback registered in PurchaseIAP calls
	/// whether the purchase succeeded or not.
	/// </summary>
	public static event Action IAPPurchasedEventFinished;
	/// <summary>
	/// Raised by InAppPurchaseStarted just before an online purchase request is sent.
	/// </summary>
	public static event Action IAPPurchasedEventStarted;
    /// <summary>
    /// Set on every PurchaseIAP call, even when offline; nothing in this class clears it.
    /// </summary>
    public bool startPurchase;
	/// <summary>
	/// Static, so every instance shares it; Unlock rewrites it and stores it under "LastChar" so
	/// Awake can reload it.
	/// </summary>
	public static int NextCharacter;

	GameObject goSounds;

	void Awake(){
		NextCharacter = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt ("LastChar", 0);
		// A stored 0, which is also the default when the key is missing, is treated as unset and
		// replaced by the first diamond-purchase character index; a stored -1 is kept.
		if (NextCharacter == 0) {
			NextCharacter = GameManager.FIRST_DIAMOND_PURCHASE_CHARACTER_INDEX;
		}
	}

	void Start ()
	{
		// Looked up once; PlayAndSetCharacterSound does nothing when no object carries this tag.
		goSounds = GameObject.FindGameObjectWithTag ("SoundManager");
	}

	/// <summary>
	/// Each tagged lookup below is skipped when its object is absent, so Play still works on
	/// screens that lack the menu or gems layer.
	/// </summary>
	public override void Play()
	{
		base.Play();

		//Sound
		PlayAndSetCharacterSound ();

		//unable ui
		GameObject mainMenu = GameObject.FindGameObjectWithTag ("MainMenu");
		GameObject gemsLayer = GameObject.FindGameObjectWithTag ("GemsLayer");
		GameObject gm = GameObject.FindGameObjectWithTag ("GameStateController");

		if (mainMenu != null) {
			mainMenu.GetComponent<CanvasGroup> ().interactable = false;
		}

		if (gemsLayer != null) {
			gemsLayer.GetComponent<CanvasGroup> ().interactable = false;
		}

		if (gm != null) {
			gm.GetComponent<Animator> ().SetTrigger ("ExitMainMenu");
		}
	}

	/// <summary>
	/// SetCharacterSound runs before the clip name is read, so the check sees whatever clip it
	/// leaves on the AudioSource; a clip whose name contains "new orb" is replaced by the generic
	/// click sound.
	/// </summary>
	private void PlayAndSetCharacterSound()
	{
		if (goSounds != null) {
			goSounds.GetComponent<CharacterSounds> ().SetCharacterSound ();
			if (!goSounds.GetComponent<AudioSource>().clip.name.Contains ("new orb")) {
				goSounds.GetComponent<CharacterSounds> ().PlayCharacterSound ();				
			} else {
				GameObject.FindGameObjectWithTag ("PlayClickSound").GetComponent<AudioSource> ().Play ();
			}				
		}
	}


	/// <summary>
	/// Same sequence as Play, but the three tagged objects are used directly, so each must exist in
	/// the scene when this runs.
	/// </summary>
	public override void PlayRandom()
	{
		base.PlayRandom ();

		//Sound
		PlayAndSetCharacterSound ();

		//unable ui
		GameObject.FindGameObjectWithTag ("MainMenu").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.FindGameObjectWithTag ("GemsLayer").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.FindGameObjectWithTag ("GameStateController").GetComponent<Animator> ().SetTrigger ("ExitMainMenu");
	}


	/// <summary>
	/// Tells MenuManager the unlock failed, then plays the locked-shop sound.
	/// </summary>
	public override void CantUnlock()
	{
		base.CantUnlock();

		GameObject.FindGameObjectWithTag ("GameStateController").GetComponent<MenuManager>().CharacterUnlockFailed();		
		GameObject.FindGameObjectWithTag ("ShopLockedSound").GetComponent<AudioSource> ().Play ();
	}

    //for buying 
    public override void Unlock()
    {
        // After the base unlock, logs the skin title as an analytics event, refreshes the diamond
        // label from the stored "Diamond" value and plays the unlock sound.
        base.Unlock();
        
        FlurryAnalytics.logEvent(QUADETRAUtils.SingletonGO<SSManager>.Instance.skinsArr[QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].skinInfo.title.text, false);

		GameObject.FindGameObjectWithTag ("DiamondScore").GetComponent<Text> ().text = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt ("Diamond", 0).ToString();
        GameObject.FindGameObjectWithTag("ShopUnlockSound").GetComponent<AudioSource>().Play();

		//changing NextIndexCharacter
		if (QUADETRAUtils.SingletonGO<SSManager>.Instance.skinsArr.Count - 1 == QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex + 1) {							
			// Reached when the unlocked skin sits just before the last one: with 16 skins and
			// current index 14, Count - 1 (15) equals 14 + 1, so -1 is stored.
			NextCharacter = -1;
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt ("LastChar", NextCharacter);
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.Flush();
		} else if (QUADETRAUtils.SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex >= GameManager.FIRST_DIAMOND_PURCHASE_CHARACTER_INDEX){
			// Otherwise, from the first diamond-purchase index onward the next index is stored,
			// e.g. unlocking 9 stores 10, and the blinking flag is cleared; below that index
			// nothing is stored.
			NextCharacter = SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex + 1;
			SSCharacterUnlock.instance.bIsSkinBlinking = false;
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt ("LastChar", NextCharacter);
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.Flush();
		}

		// Runs after NextCharacter may have changed, then the owned-skins label is refreshed.
		SSCharacterUnlock.instance.CheckIfCharactersReadyToUnlock ();
        GameObject.FindGameObjectWithTag("PlanktonsCount").GetComponent<Text>().text = SingletonGO<SSManager>.Instance.GetOwnedSkins();
    }

	/// <summary>
	/// When offline, only startPurchase is set and no event is raised.
	/// </summary>
	public override void PurchaseIAP()
	{
		base.PurchaseIAP();

        startPurchase = true;

		if (QUADETRA.QUADETRAUtils.Utils.IsOnline) {
			QUADETRA.QUADETRACockpit.Cockpit.WentOutForActions ();
			InAppPurchaseStarted ();

			// The Remove Ads and Gem Doubler skins are matched by description text and the other
			// three by title, so editing those texts changes which product is bought.
			if (SingletonGO<SSManager>.Instance.skinsArr [SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].skinInfo.description.text.Equals ("Remove Ads")) {

                // On success the ads button is switched, the ad-free state is recorded, skin 13 is
                // unlocked and its effects are shown; InAppPurhaseEnded runs in both cases.
                POAIAP.IAP.Purchase(IAPProductEnum.RemoveAds, (bool obj) => {
    				if (obj) {
    					MenuManager.instance.ChangeRemoveAdsButton ();
                        QUADETRA.QUADETRACockpit.Cockpit.AdsFreeAcquired();
    					SingletonGO<SSManager>.Instance.UnlockSkin (13);
    					UnlockSkinParticlesandInfo ();
                        FlurryAnalytics.logEvent("Joan Plankoway", false);
    				}
                    InAppPurhaseEnded();
                });
			}

			else if (SingletonGO<SSManager>.Instance.skinsArr [SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].skinInfo.description.text.Equals ("Gem Doubler!")) {

                POAIAP.IAP.Purchase(IAPProductEnum.GemDoubler, (bool obj) => {
					if (obj) {
						// The doubler flag is stored as 1 under "CoinDoubler" through
						// SecurePlayerPrefs before skin 14 is unlocked.
						SecurePlayerPrefs.SetInt ("CoinDoubler", 1, "PREFS_PASSWORD_PLACEHOLDER");
						SingletonGO<SSManager>.Instance.UnlockSkin (14);
						UnlockSkinParticlesandInfo ();
                        FlurryAnalytics.logEvent ("Kiano East", false);
					}
                    InAppPurhaseEnded();
                });

			}

			else if (SingletonGO<SSManager>.Instance.skinsArr [SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].skinInfo.title.text.Equals ("Fuzzy P.")) {
                POAIAP.IAP.Purchase(IAPProductEnum.TwoLives, (bool obj) => {
    				if (obj) {
    					SingletonGO<SSManager>.Instance.UnlockSkin (12);
    					UnlockSkinParticlesandInfo ();
                        FlurryAnalytics.logEvent ("Fuzzy P.", false);
    				}
                    InAppPurhaseEnded();
                });
			} else if (SingletonGO<SSManager>.Instance.skinsArr [SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].skinInfo.title.text.Equals ("Rodrigo")) {
                POAIAP.IAP.Purchase(IAPProductEnum.Rodrigo, (bool obj) => {
    				if (obj) {
    					SingletonGO<SSManager>.Instance.UnlockSkin (11);
    					UnlockSkinParticlesandInfo ();
                        FlurryAnalytics.logEvent ("Rodrigo", false);
    					// This product also adds 250 diamonds to the count.
    					MenuManager.instance.RaiseDiamondCount (250);
    				}
                    InAppPurhaseEnded();
                });
			} else if (SingletonGO<SSManager>.Instance.skinsArr [SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].skinInfo.title.text.Equals ("Phill Gates")) {
                POAIAP.IAP.Purchase(IAPProductEnum.PhillGates, (bool obj) => {
    				if (obj) {
    					SingletonGO<SSManager>.Instance.UnlockSkin (10);
    					UnlockSkinParticlesandInfo ();
                        FlurryAnalytics.logEvent ("PhillGates", false);

    					// This product also adds 1000 diamonds to the count.
    					MenuManager.instance.RaiseDiamondCount (1000);
    				}
                    InAppPurhaseEnded();
                });
			}
		}
	}

	public static void InAppPurchaseStarted()
	{		
		// The null check skips the call when no handler is subscribed.
		if (IAPPurchasedEventStarted != null) {
			IAPPurchasedEventStarted ();
		}
	}

	public static void InAppPurhaseEnded()
	{
		if (IAPPurchasedEventFinished != null) {
			IAPPurchasedEventFinished ();
		}
	}


	/// <summary>
	/// Static so the purchase callbacks can call it; it refreshes the owned-skins label, plays the
	/// unlock sound and SSManager's particle effect, and refreshes the skin info.
	/// </summary>
	public static void UnlockSkinParticlesandInfo()
	{
		GameObject.FindGameObjectWithTag("PlanktonsCount").GetComponent<Text>().text = QUADETRAUtils.SingletonGO<SSManager>.Instance.GetOwnedSkins();
		GameObject.FindGameObjectWithTag("ShopUnlockSound").GetComponent<AudioSource>().Play();

        QUADETRAUtils.SingletonGO<SSManager>.Instance.PlayParticleSystem();
        QUADETRAUtils.SingletonGO<SSManager>.Instance.SetSkinInformation(true);
	}

	/// <summary>
	/// Returns true only for an AchievementItem skin whose title-specific goal is met; a skinIndex
	/// of -1 means the selected skin, and the goal is the skin's currency value.
	/// </summary>
	public override bool CheckAchievementCondition(int skinIndex = -1)
	{
		string characterName;
		int achievementGoal = 0;
		int checkedSkinIndex = SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex;

		if (skinIndex == -1) 
		{
			characterName = SingletonGO<SSManager>.Instance.skinsArr [SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].skinInfo.title.text;
			achievementGoal = SingletonGO<SSManager>.Instance.skinsArr [SingletonGO<SSManager>.Instance.SS_CurrentSkinIndex].skinInfo.currency.value;			
		} 
		else 
		{
			checkedSkinIndex = skinIndex;
			characterName = SingletonGO<SSManager>.Instance.skinsArr [skinIndex].skinInfo.title.text;
			achievementGoal = SingletonGO<SSManager>.Instance.skinsArr [skinIndex].skinInfo.currency.value;
		}

		if (SingletonGO<SSManager>.Instance.skinsArr [checkedSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.AchievementItem) 
		{

			// These three titles compare against the best score.
			if (string.Equals (characterName, "Morgan Plankton") || string.Equals (characterName, "Planktons vs Zombies") || string.Equals (characterName, "Stephan Plankton")) {
				// During play, the live score also counts when it is one short of the goal: with a
				// goal of 500, a displayed score of 499 passes. The GameScore text must parse as
				// an integer.
				if (GameManager.GetCurrentBestScore() >= achievementGoal || (GameManager.instance.IsGamePlaying() && int.Parse(GameManager.instance.GameScore.text) >= achievementGoal - 1)) {
					return true;
				}				
			} 
			else if (string.Equals (characterName, "Fartman")){
				if (PL_Prefs.CherriesEaten >= achievementGoal){
					return true;
				}
			}
			else if (string.Equals (characterName, "Wingman"))
			{
				// This title has no numeric goal; only the stored flag counts.
				if (PL_Prefs.IsWingmanAwake)
				{
					return true;
				}
			}
			else if (string.Equals (characterName, "Snitch"))
			{
				if (PL_Prefs.EnemyBlueJellyEaten >= achievementGoal)
				{
					return true;
				}
			}
			else if (string.Equals (characterName, "The Witch"))
			{
				if (PL_Prefs.OrbsEaten >= achievementGoal)
				{
					return true;
				}
			}
			
			else if (string.Equals (characterName, "Laser"))
			{
				if (PL_Prefs.OrbsEaten >= achievementGoal)
				{
					return true;
				}				
			}
			else if (string.Equals (characterName, "Grumpy Plankton"))
			{
				if (PL_Prefs.FurrBallsEaten >= achievementGoal)
				{
					return true;
				}
			}
		}
		// Also reached for skins that are not achievement items and for titles not listed above.
		return false;
	}
}
