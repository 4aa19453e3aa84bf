/*
 * Runs the menu, gem-shop and game-over screens. DOTween slides the title, menu, gem panel and
 * score labels in and out. CanvasGroup and Button interactability is switched off while tweens,
 * ads or purchases are running. A round goes LaunchGame, then StartGamePlease (tutorial or level
 * start), then LaunchGameOver, which posts the score and swaps menu buttons for their game-over
 * counterparts; BackToMainMenu swaps them back. Static counters outlive the component and decide
 * how often the rewarded-video button and the tutorial appear. Ad and purchase events hooked in
 * OnEnable drive the enable/disable helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Prime31;
using System;
using System.Linq;
using System.Collections.Generic;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAGifts;
using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using QUADETRA.POAIAP;

/// <summary>
/// Awake publishes this component through the static instance property, and UnlockIAPandDiamond
/// depends on that reference; a later Awake on another MenuManager replaces it.
/// </summary>
public class MenuManager: MonoBehaviour			// Handles the in-game sequences
{
	public Button DiamondButton;
	public GameObject BasicJelly;
	public Transform PlanktonsTitle;
	public GameObject ScoreGameOver;
	public GameObject BestScoreGameplay;
    public GameObject Menu;
    public GameObject goGameManager;
    public GameObject Tutorial;
    /// <summary>
    /// While true, Update polls touches to dismiss the tutorial.
    /// </summary>
    bool TutorialRunning;
	/// <summary>
	/// Static, so it counts tutorial showings across rounds; StartGamePlease shows the tutorial
	/// while it is 0 through 5, i.e. six times, then starts levels directly.
	/// </summary>
	static int nTutorialCounter = 0;
	/// <summary>
	/// Zero means the best score has not been read yet, so LaunchGame reads it again on every round
	/// while the stored best is still 0.
	/// </summary>
	int FirstBestScore=0;
	static int DidReplay = 0;
	Tweener tScaler;
	public Transform SliderPanel;
	/// <summary>
	/// Holds the looping panel tweens made by ShowAvatars, so ShowAvatars and HideAvatars can kill
	/// them before restarting or hiding the shop.
	/// </summary>
	public List<Tweener> lstTweeners = new List<Tweener>();
    CanvasGroup ShopCanvasGroup;
	/// <summary>
	/// Static count of game-overs; the rewarded-video button is offered only on a nonzero multiple
	/// of 3, e.g. the 3rd and 6th game over.
	/// </summary>
	static int ShowVideo;
	/// <summary>
	/// Local Y the menu slides back to; -1406 is the off-screen Y used throughout to hide the menu
	/// and gem panel.
	/// </summary>
	float MenuYLocation = 36;
	/// <summary>
	/// Reward size, reset to 5, 10 or 15 by CheckRewardedVideoCurrency.
	/// </summary>
	int DiamondsToAddAfterRewardedVideo = 5;
	public GameObject DiamondsCanvas;
	public GameObject PleaseWait;
	public GameObject ScoreFloater;
	public GameObject NewRecord;
	public static MenuManager instance { get; private set; }
	public GameObject GemsMenu;
	Sequence tGemsMenuSequnce;
	/// <summary>
	/// Remembers the menu's interactable state before an ad disables it, so the matching enable
	/// handler restores that state instead of forcing true.
	/// </summary>
	bool bEnableButtons = true;
	public GameObject ExitGemsButton;
	public GameObject EnterGemsButton;

	#region TWEEN
	Tweener tTitleTweener;
	Tweener tDiamondRotationTween;
	Tweener tCartRotationTween;
	bool bIsInGameOverMenu;
    public int GameScore;
	#endregion
	string android_id;
	Color32 RewardedVideoColor;
	public Sprite[] RewardedVideoSprites;
	Tweener RewardedVideoColorTween;
	Tweener RewardedVideoScaleTween;

	public GameObject PlanktonsCounter;
	void Awake()
	{
		instance = this;
		AndroidJavaClass mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mCurrentActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject mContentResolver = mCurrentActivity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass mSecure = new AndroidJavaClass("android.provider.Settings$Secure"); 
		// Reads the Android secure-settings device ID through JNI; LaunchGameOver appends it to
		// its analytics score value.
		android_id = mSecure.CallStatic<string>("getString", mContentResolver,"android_id");

	}
	void Start()
	{
		AdsManager.Instance.ShowInterstitial(POPs.L);
		// Must run before anything uses the button Transforms, such as the SwapButtons calls and
		// ChangeRemoveAdsButton.
		GetMenuButtons();
		if(!PL_Prefs.UnlockAll)
		{
			UnlockAll.SetActive(true);
		}
		CheckRewardedVideoCurrency();
        GameScore = 0;
        // LaunchMainMenu reads this group's interactable flag, so it must be set here first.
        ShopCanvasGroup = GameObject.FindGameObjectWithTag("SliderPanel").GetComponent<CanvasGroup>();
		ActivateChosenGemShop();
    }
	/// <summary>
	/// Enables only the GemsMenu child at 1-based position PL_Prefs.ActiveShop. For example,
	/// ActiveShop 2 with three children turns on the second and turns off the first and third; an
	/// out-of-range value turns every child off.
	/// </summary>
	void ActivateChosenGemShop()
	{
		int i = 1;
		int activeShop = PL_Prefs.ActiveShop;
		foreach(Transform child in GemsMenu.transform)
		{
			if(i==activeShop)
			{
				child.gameObject.SetActive(true);
			}
			else
			{
				child.gameObject.SetActive(false);
			}
			i++;
		}

	}
	void RewardedVideoFinished(bool rewardReceived)
	{
		// Resumes the audio that MuteSound paused when the video started.
		AudioListener.pause = false;
		if(rewardReceived)
		{
            RaiseDiamondCount(DiamondsToAddAfterRewardedVideo);
		}
	}

	public void RaiseDiamondCount(int DiamondCount)
	{
		// The count is added and saved only in OriginalScale, when this punch tween completes
		// after its 0.3 s delay.
		DiamondsCanvas.transform.GetChild(0).DOPunchScale(new Vector3(1.3f,1.3f,1.3f), 0.2f, 10, 1).SetDelay(0.3f).OnComplete(()=>OriginalScale(DiamondCount));
	}

	void CheckRewardedVideoCurrency()
	{
		// Kills the previous looping tweens first, so repeated calls (every third game over, every
		// gem-menu exit) do not stack loops on the same image.
		RewardedVideoColorTween.Kill(false);
		RewardedVideoScaleTween.Kill(false);
		Transform RewardedVideoTransform = DiamondsCanvas.transform.GetChild(1);
		Image RewardedVideoImage = RewardedVideoTransform.GetComponent<Image>();
		// Skin 26 is checked before 22, so owning both gives the 15-diamond reward.
		if(SingletonGO<SSManager>.Instance.IsSkinOwned(26))
		{
			RewardedVideoImage.sprite =  RewardedVideoSprites[0];
			RewardedVideoColor = ColorManager.Teal;
			DiamondsToAddAfterRewardedVideo=15;
		}
		else if(SingletonGO<SSManager>.Instance.IsSkinOwned(22))
		{
			RewardedVideoImage.sprite =  RewardedVideoSprites[1];
			RewardedVideoColor = ColorManager.Yellow;
			DiamondsToAddAfterRewardedVideo=10;
		}
		else
		{
			RewardedVideoImage.sprite =  RewardedVideoSprites[2];
			RewardedVideoColor = ColorManager.Teal;
			DiamondsToAddAfterRewardedVideo=5;
		}
		// Each refresh starts the image from blue at scale 1.65, and it yoyos toward the tier
		// colour.
		RewardedVideoImage.color = ColorManager.Blue;
		RewardedVideoTransform.localScale = new Vector3(1.65f,1.65f,1.65f);
		RewardedVideoColorTween = RewardedVideoImage.DOColor(RewardedVideoColor, 0.5f).SetLoops(-1, LoopType.Yoyo);
		RewardedVideoScaleTween = RewardedVideoTransform.DOPunchScale(new Vector3(0.2f,0.2f,0.2f), 0.5f, 2, 0.25f).OnStepComplete(()=>
		{
			// Snaps the scale back to 1.65 after every loop step, so the repeated punches cannot
			// drift the button's size.
			RewardedVideoTransform.localScale = new Vector3(1.65f,1.65f,1.65f);
		}).SetLoops(-1, LoopType.Yoyo);
	}

	public void PostGameScore(int score)
	{
        GameScore = score;
	}
	void HideRewardedVideoButton()
	{
		DiamondsCanvas.transform.GetChild(1).gameObject.SetActive(false);
	}
	void ShowRewardedVideoButton()
	{
		//show every 3rd time, 
		if(ShowVideo%3 == 0 && ShowVideo != 0 && bDidShowVideo == false && AdsManager.Instance.HasRewardedVideo())
		{
			DiamondsCanvas.transform.GetChild(1).gameObject.SetActive(true);
		}
	}
	bool bDidShowVideo;
	public void RewardedVideoShown()
	{
		// Latches until the next LaunchGame-over, so ExitGemsMenu's ShowRewardedVideoButton call
		// cannot bring the button back.
		bDidShowVideo = true;
		HideRewardedVideoButton();
	}
	public MoreGamesFeaturing MoreGamesFeaturingButtonScript;
	public CanvasGroup GemShopControl;
	public void EnterGemsPurchaseMenu(bool EnterGemsFromTimer = false)
	{
		// Entering from the timer leaves HomeButton alone and, on arrival, hides the in-game score
		// and enables GemShopControl; ExitGemsMenu reads the same flag to choose its path back.
		DidEnterGemsFromTimer = EnterGemsFromTimer;
		if(!DidEnterGemsFromTimer){
		HomeButton.GetComponent<Button>().interactable = false;
		}
		HideRewardedVideoButton();
		DiamondButton.interactable = false;
		AdsManager.Instance.HideBanner();
		// Jumps any running gem-panel slide to its end, so two sequences never move Menu and
		// GemsMenu at once.
		tGemsMenuSequnce.Complete();
		Menu.GetComponent<CanvasGroup>().interactable = false;
		EnterGemsButton.GetComponent<Button>().interactable = false;
		ExitGemsButton.GetComponent<Button>().interactable = false;
		Sequence sequence = DOTween.Sequence();
		// The menu drops off-screen first, then the gem panel rises to -50, and the buttons become
		// usable only when both moves finish.
		sequence.Append(Menu.transform.DOLocalMoveY(-1406f, 0.25f));
		sequence.Append(GemsMenu.transform.DOLocalMoveY(-50f, 0.2f)).OnComplete(()=>{
			ExitGemsButton.SetActive(true);
			if(DidEnterGemsFromTimer)
			{
				GameManager.instance.GameScore.transform.parent.gameObject.SetActive(false);
				GemShopControl.interactable = true;
			}
			GemsMenu.GetComponent<CanvasGroup>().interactable = true;
			EnterGemsButton.GetComponent<Button>().interactable = true;
			ExitGemsButton.GetComponent<Button>().interactable = true;

		});
		sequence.Play();
		tGemsMenuSequnce = sequence;
	}

	public void CharacterUnlockFailed()
	{
		// Completing the earlier shakes first keeps a restarted shake from starting at a tilted
		// angle; each shake zeroes its rotation on completion.
		tCartRotationTween.Complete();
		tDiamondRotationTween.Complete();
		tCartRotationTween = EnterGemsButton.transform.DOPunchRotation(new Vector3(0,0,15),0.5f,10,45).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InQuint).OnComplete(()=>{
			EnterGemsButton.transform.eulerAngles = Vector3.zero;
		});
		tDiamondRotationTween = DiamondsCanvas.transform.GetChild(0).DOPunchRotation(new Vector3(0,0,15),0.5f,10,45).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InQuint).OnComplete(()=>{
			DiamondsCanvas.transform.GetChild(0).eulerAngles = Vector3.zero;
		});
	}

    public void CharacterUnlockSucceeded()
    {
		// A success only asks SSCharacterUnlock to re-evaluate which characters can now be
		// unlocked.
		SSCharacterUnlock.instance.CheckIfCharactersReadyToUnlock();
    }
	bool DidEnterGemsFromTimer;
	public static System.Action GemsMenuExitTimerEvent;
	public void ExitGemsMenu()
	{
		tGemsMenuSequnce.Complete();
		GemsMenu.GetComponent<CanvasGroup>().interactable = false;
		EnterGemsButton.GetComponent<Button>().interactable = false;
		ExitGemsButton.GetComponent<Button>().interactable = false;
		Sequence sequence = DOTween.Sequence();
		if(DidEnterGemsFromTimer)
		{
			// Timer path: only the gem panel leaves, and the score display and GemShopControl are
			// switched immediately, not on completion.
			sequence.Append(GemsMenu.transform.DOLocalMoveY(-1406f, 0.25f))
			.OnComplete(()=>{
				// Invoked without a null check, so a handler must be attached before a
				// timer-entered gem menu is exited.
				GemsMenuExitTimerEvent();
			});
			GemShopControl.interactable = false;
			GameManager.instance.GameScore.transform.parent.gameObject.SetActive(true);
		}
		else
		{
			HomeButton.GetComponent<Button>().interactable = true;
			EnterGemsButton.gameObject.SetActive(true);
			sequence.Append(GemsMenu.transform.DOLocalMoveY(-1406f, 0.25f));
			// Normal path: the gem panel goes off-screen, then the menu returns to MenuYLocation,
			// and only then are controls re-enabled and the rewarded button refreshed.
			sequence.Append(Menu.transform.DOLocalMoveY(MenuYLocation,0.2f)).OnComplete(()=>{
				Menu.GetComponent<CanvasGroup>().interactable = true;
				EnterGemsButton.GetComponent<Button>().interactable = true;
				ExitGemsButton.GetComponent<Button>().interactable = true;
				DiamondButton.interactable = true;
				CheckRewardedVideoCurrency();
				ShowRewardedVideoButton();
			});
		}
		sequence.Play();
		tGemsMenuSequnce = sequence;
		// Cleared right after starting, so the next entry decides its own mode; the completion
		// callbacks do not read this flag.
		DidEnterGemsFromTimer = false;
	}
	/// <summary>
	/// The bool argument only matches the ad event signature and is ignored; this restores whatever
	/// DisableButtonsRewardedVideo saved.
	/// </summary>
	void EnableButtonsRewardedVideo(bool b)
	{
		Menu.GetComponent<CanvasGroup>().interactable = bEnableButtons;
		GemsMenu.GetComponent<CanvasGroup>().interactable = bEnableButtons;
	}
	void DisableButtonsRewardedVideo(bool b)
	{
		// Saves the menu's state before clearing it, so the menu stays locked after the video if
		// it was locked before.
		bEnableButtons = Menu.GetComponent<CanvasGroup>().interactable;
		Menu.GetComponent<CanvasGroup>().interactable = false;
		GemsMenu.GetComponent<CanvasGroup>().interactable = false;
	}
	void EnableButtons()
	{
		// The interstitial pair also toggles the home Button component itself, which CanvasGroup
		// state does not cover.
		HomeButton.GetComponent<Button>().enabled = true;
		Menu.GetComponent<CanvasGroup>().interactable = bEnableButtons;
		GemsMenu.GetComponent<CanvasGroup>().interactable = bEnableButtons;
	}
	void DisableButtons()
	{
			HomeButton.GetComponent<Button>().enabled = false;
			bEnableButtons = Menu.GetComponent<CanvasGroup>().interactable;
			Menu.GetComponent<CanvasGroup>().interactable = false;
			GemsMenu.GetComponent<CanvasGroup>().interactable = false;
	}
	void EnableButtonsShowPleaseWait()
	{
		// Purchase end forces both groups interactable regardless of their state before the
		// purchase.
		PleaseWait.SetActive(false);
		Menu.GetComponent<CanvasGroup>().interactable = true;
		GemsMenu.GetComponent<CanvasGroup>().interactable = true;
	}
	void DisableButtonsShowPleaseWait()
	{
		PleaseWait.SetActive(true);
		Menu.GetComponent<CanvasGroup>().interactable = false;
		GemsMenu.GetComponent<CanvasGroup>().interactable = false;
	}
	void EnableButtonsRewarded(bool b)
	{
		Menu.GetComponent<CanvasGroup>().interactable = true;
		GemsMenu.GetComponent<CanvasGroup>().interactable = true;
	}
	void DisableButtonsRewarded(bool b)
	{
		Menu.GetComponent<CanvasGroup>().interactable = false;
		GemsMenu.GetComponent<CanvasGroup>().interactable = false;
	}
	void MuteSound(bool obj)
	{
		// Pauses every AudioSource globally; RewardedVideoFinished unpauses.
		AudioListener.pause = true;
	}
	void OnEnable()
	{
		// The rewarded-video start and finish events each get two handlers here; OnDisable removes
		// every subscription made here, so static events never call a disabled manager.
		AdsManager.RewardedVideoFinishedEvent += RewardedVideoFinished;
		AdsManager.RewardedVideoStartedEvent += MuteSound;
		SSCustomActionButton.IAPPurchasedEventFinished += EnableButtonsShowPleaseWait;
		SSCustomActionButton.IAPPurchasedEventStarted += DisableButtonsShowPleaseWait;

		AdsManager.InterstitialWillShowEvent += DisableButtons;
		AdsManager.InterstitialDidCloseEvent += EnableButtons;

		AdsManager.RewardedVideoStartedEvent += DisableButtonsRewardedVideo;
		AdsManager.RewardedVideoFinishedEvent += EnableButtonsRewardedVideo;
		
		MoreGamesFeaturing.WillEnterBackground += Cockpit.WillLeaveForActions;
		GiftLocalNotificationExtension.OnBeforePresentingDialog += Cockpit.WillLeaveForActions;

	}
	void OnDisable()
	{
		AdsManager.RewardedVideoFinishedEvent-= RewardedVideoFinished;
		AdsManager.RewardedVideoStartedEvent -= MuteSound;

		SSCustomActionButton.IAPPurchasedEventFinished -= EnableButtonsShowPleaseWait;
		SSCustomActionButton.IAPPurchasedEventStarted -= DisableButtonsShowPleaseWait;

		AdsManager.InterstitialWillShowEvent -= DisableButtons;
		AdsManager.InterstitialDidCloseEvent -= EnableButtons;

		AdsManager.RewardedVideoStartedEvent -= DisableButtonsRewardedVideo;
		AdsManager.RewardedVideoFinishedEvent -= EnableButtonsRewardedVideo;

		MoreGamesFeaturing.WillEnterBackground -= Cockpit.WillLeaveForActions;
		GiftLocalNotificationExtension.OnBeforePresentingDialog -= Cockpit.WillLeaveForActions;
	}
	void OriginalScale(int DiamondsToRaise){
		GameObject.FindGameObjectWithTag("EatDiamondSound").GetComponent<AudioSource>().Play();
		DiamondsCanvas.transform.GetChild(0).transform.localScale = new Vector3(1,1,1);
		// The on-screen text is the source of the diamond count: for example "20" plus 5 becomes
		// "25", and 25 is saved under "Diamond". The text must hold a plain integer, or int.Parse
		// throws.
		DiamondsCanvas.GetComponent<Text>().text = (int.Parse(DiamondsCanvas.GetComponent<Text>().text) + DiamondsToRaise).ToString();
		ExtendedPlayerPrefs.SetInt ("Diamond", int.Parse(DiamondsCanvas.GetComponent<Text>().text));
        FlurryAnalytics.logEvent("RewardedVideoCompleted", false);
		SSCharacterUnlock.instance.CheckIfCharactersReadyToUnlock();
	}
	void LaunchMainMenu()
	{
		bIsInGameOverMenu = false;
        ScoreGameOver.SetActive(false);
        BestScoreGameplay.SetActive(false);
		// The skin store is reactivated only if the shop group is already interactable.
		if(ShopCanvasGroup.interactable)
        {
            ShowAvatars();
        }
        tTitleTweener.Kill(false);
		// Buttons unlock only when the title finishes landing, which blocks taps during the
		// elastic move.
		tTitleTweener = PlanktonsTitle.DOLocalMoveY(870, 0.7f).SetEase(Ease.InOutElastic).OnComplete(()=>{
			ActivateAllButtons();
		});
		Menu.transform.DOLocalMoveY(MenuYLocation, 0.7f).SetEase(Ease.InOutElastic);

	}

	void ActivateAllButtons()
	{
		GemShopControl.interactable = true;
		ShopCanvasGroup.interactable = true;
		Menu.GetComponent<CanvasGroup>().interactable = true;
		GemsMenu.GetComponent<CanvasGroup>().interactable = true;
		DiamondButton.interactable = true;
		EnterGemsButton.GetComponent<Button>().interactable = true;
		ExitGemsButton.GetComponent<Button>().interactable = true;
	}
	void DisableAllButtons()
	{
		GemShopControl.interactable = false;
		ShopCanvasGroup.interactable = false;
		DiamondButton.interactable = false;
		Menu.GetComponent<CanvasGroup>().interactable = false;
		GemsMenu.GetComponent<CanvasGroup>().interactable = false;
		EnterGemsButton.GetComponent<Button>().interactable = false;
		ExitGemsButton.GetComponent<Button>().interactable = false;

	}
	void LaunchGameOver()
	{
		var dict = new Dictionary<string, string>();
		// The score and device ID go into a single value: score 42 gives "42androidId" followed by
		// the ID.
		dict.Add("af_score",GameScore.ToString()+"androidId"+android_id);
		AppsFlyer.trackRichEvent("af_level_achieved", dict);
		Singleton<GameServices>.Instance.PostScore(GameScore, AndroidLeaderboards.PlanktonsLeaderboard);
		bIsInGameOverMenu = true;
		NewRecord.GetComponent<SpriteRenderer>().enabled = false;
		// The counter advances before the check, so this game-over's number decides whether the
		// currency visuals refresh and the button may show.
		ShowVideo ++;
		bDidShowVideo = false;
		if(ShowVideo%3 == 0 && ShowVideo != 0)
		{
			CheckRewardedVideoCurrency();
			ShowRewardedVideoButton();
		}
		ScoreGameOver.SetActive(true);
		// Shows the score text from the gameplay label rather than GameScore.
		ScoreGameOver.GetComponent<Text>().text = BestScoreGameplay.transform.GetChild(0).GetComponent<Text>().text;
		BestScoreGameplay.SetActive(false);
		// Called by method name after 0.8 s, so renaming ShowAvatars breaks this call without a
		// compile error.
		Invoke("ShowAvatars",0.8f);
		ScoreGameOver.transform.DOLocalMoveY(944f, 1f).SetEase(Ease.InOutElastic).OnComplete(()=>{
			EnterGemsButton.SetActive(true);
			HomeButton.SetActive(true);
			// Controls, the home button and the banner appear only when the score finishes sliding
			// in to Y 944.
			ActivateAllButtons();
			RateUs.Activate();
			AdsManager.Instance.ShowBanner();
			ExtendedPlayerPrefs.Flush();
		});
		Menu.transform.DOLocalMoveY(MenuYLocation, 1f).SetEase(Ease.InOutElastic);

		SwapButtons(IAPButton, MoreGamesFeaturingButton,0);
		SwapButtons(SoundButton, ShareButton,0); 
		SwapButtons(RemoveAdsButton, GameOverLeaderBoardButton,0);
		// The featuring refresh runs after the gift button has appeared, through SwapButtons'
		// callback.
		SwapButtons(LeaderBoardButton, GiftButton,0,()=>{
			MoreGamesFeaturingButtonScript.Generate(false);
		});
	}
	/// <summary>
	/// The BreathingButton branch only re-pops AppearButton from 0 to 1.3 and resumes its breath;
	/// it does not hide DisappearButton or run the action. Otherwise both buttons need an
	/// ElasticButton: the old one shrinks to 0 and is deactivated, then after the delay the new one
	/// grows from 0 to 1.45, runs the action and resumes breathing.
	/// </summary>
	public void SwapButtons(Transform DisappearButton, Transform AppearButton, float delay, System.Action action = null)
	{
		Sequence sequence = DOTween.Sequence();
		if (DisappearButton.gameObject.GetComponent<BreathingButton>() != null) {
			DisappearButton.gameObject.GetComponent<BreathingButton>().KillBreath();
			sequence.Append (AppearButton.DOScale(0, 0.2f).SetEase(Ease.InBack).OnComplete(() => {
				AppearButton.localScale = new Vector3 (0, 0);
			}));
			sequence.Append (AppearButton.DOScale(1.3f, 0.2f).SetEase(Ease.InBack).OnComplete(() => {
				AppearButton.gameObject.GetComponent<BreathingButton> ().DoBreathe ();
			}).SetDelay(delay));
		} 
		else {
			DisappearButton.gameObject.GetComponent<ElasticButton>().DoBreath = false;
			AppearButton.gameObject.GetComponent<ElasticButton>().DoBreath = false;

			sequence.Append(DisappearButton.DOScale(0, 0.2f).SetEase(Ease.InBack).OnComplete(()=>{
				DisappearButton.gameObject.SetActive (false);
				AppearButton.gameObject.SetActive (true);
				AppearButton.localScale = new Vector3 (0, 0);
			}));
			sequence.Append (AppearButton.DOScale(1.45f, 0.2f).SetEase(Ease.InBack).OnComplete(()=>{
				if(action!=null)
				{
					action();
				}
				AppearButton.gameObject.GetComponent<ElasticButton>().DoBreath = true;
			}).SetDelay(delay));
		}
		sequence.Play ();
	}
	void ShowAvatars()
	{
		SingletonGO<SSManager>.Instance.ActivateSkinStore();
		foreach(Tweener tweener in lstTweeners)
        {
            tweener.Kill(false);
        }
        // Each panel is reset to scale 1 and pivoted below itself (pivot y -1.2), so it squashes
        // toward a point under the panel.
        foreach(Transform panel in SliderPanel)
        {
            RectTransform panelRect = panel as RectTransform;
            panelRect.pivot = new Vector2(panelRect.pivot.x, -1.2f);
            panel.localScale = new Vector3(1f, 1f, 1f);
            // Yoyos to (1.045, 0.92) over 0.37 s, with a random 0 to 0.5 s start delay so panels
            // do not pulse in sync.
            lstTweeners.Add(panel.DOScale(new Vector3(panel.localScale.x + 0.045f, panel.localScale.y - 0.08f), 0.37f).SetEase(Ease.InOutQuad).SetLoops(-1,LoopType.Yoyo).SetDelay(UnityEngine.Random.Range(0.0f,0.5f)));
        }
		PlanktonsCounter.GetComponent<Text>().enabled = true;
		PlanktonsCounter.transform.GetChild(0).GetComponent<Image>().enabled = true;
	}
	void HideAvatars()
	{
		foreach(Tweener tweener in lstTweeners)
        {
            tweener.Kill(false);
        }
		SingletonGO<SSManager>.Instance.DeactivateSkinStore();
		PlanktonsCounter.GetComponent<Text>().enabled = false;
		PlanktonsCounter.transform.GetChild(0).GetComponent<Image>().enabled = false;
	}
	public void BackToMainMenu()
	{
		HomeButton.SetActive(false);
		bIsInGameOverMenu = false;
		HideRewardedVideoButton();
		// Buttons stay disabled here; ActivateAllButtons runs later in LaunchMainMenu or
		// LaunchGameOver once their slides finish.
		DisableAllButtons();
		AdsManager.Instance.HideBanner();
		ScoreGameOver.transform.DOLocalMoveY(2000, 0.5f).SetEase(Ease.InOutElastic);
		// The 0.9 s delay holds each new button back until the score label has slid off to Y 2000.
		float delay = 0.9f;
		SwapButtons(MoreGamesFeaturingButton, IAPButton,delay);
		SwapButtons(ShareButton, SoundButton,delay); 
		SwapButtons(GameOverLeaderBoardButton, RemoveAdsButton,delay);
		SwapButtons(GiftButton, LeaderBoardButton,delay);
	}
	public void LaunchGame(){
		bIsInGameOverMenu = false;
		// Ends any gem-panel slide, so the exit tweens below start from the sequence's final
		// positions.
		tGemsMenuSequnce.Complete();
		GemsMenu.GetComponent<CanvasGroup>().interactable = false;
		HomeButton.SetActive(false);
		EnterGemsButton.SetActive (false);
		ExitGemsButton.SetActive (false);
		DisableAllButtons();
		GemsMenu.transform.DOLocalMoveY(-1406f,0);
		Menu.transform.DOLocalMoveY(-1406f,0);
		HideRewardedVideoButton();
		DidReplay++;
		AdsManager.Instance.HideBanner();
		tTitleTweener.Kill(false);
		tTitleTweener = PlanktonsTitle.DOLocalMoveY(1856, 0.8f).SetEase(Ease.InOutElastic);
		HideAvatars();
		ScoreGameOver.transform.DOLocalMoveY(1856, 0.8f).SetEase(Ease.InOutElastic);
		tGemsMenuSequnce.Complete();
		GemsMenu.transform.DOLocalMoveY(-1406f,0.8f).SetEase(Ease.InOutElastic);
		// On arrival the gameplay score resets to "0", the tutorial or level start runs, and an
		// interstitial shows once DidReplay is positive.
		Menu.transform.DOLocalMoveY(-1406f,0.8f).SetEase(Ease.InOutElastic).OnComplete(()=>{
			BestScoreGameplay.SetActive(true);
			if(FirstBestScore==0)
			{
				// Read once and cached in FirstBestScore for the best-score label.
				FirstBestScore = GameManager.GetCurrentBestScore();
				BestScoreGameplay.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text=FirstBestScore.ToString();
			}
			BestScoreGameplay.transform.GetChild(0).GetComponent<Text>().text = "0";
			ScoreGameOver.SetActive(false);
			HideAvatars();
			StartGamePlease();
			if(DidReplay>0)
			{
				AdsManager.Instance.ShowInterstitial(POPs.G);
			}
		});
	}
	void Update(){
		if(TutorialRunning){
			if(Input.touchCount>0){
				Touch touch = Input.GetTouch(0);
				// Only touches whose world Y is below 150 dismiss the tutorial; touches higher on
				// the screen are ignored.
				if(Camera.main.ScreenToWorldPoint(touch.position).y<150){
					TutorialRunning = false;
					Tutorial.SetActive(false);
                    QUADETRA.QUADETRAEventerBus.EventerBus.Instance.FireEventer(new LevelStartEventer());

				}
			}
		}
	}
	public void StartGamePlease()
	{	
        // TutorialEventer fires on every start, whether or not the tutorial is shown.
        QUADETRA.QUADETRAEventerBus.EventerBus.Instance.FireEventer(new TutorialEventer());

        if (nTutorialCounter<=5){
			//Just show the Tutorial (again...).
			nTutorialCounter++;
			Tutorial.SetActive(true);
			TutorialRunning = true;
		}
		else{
            QUADETRA.QUADETRAEventerBus.EventerBus.Instance.FireEventer(new LevelStartEventer());
        }
	}
	public void RestartGame()
	{
		GetComponent<Animator>().SetTrigger("RestartGame");
	}
	Transform MoreGamesFeaturingButton;
	Transform RemoveAdsButton;
	Transform ShareButton;
	Transform SoundButton;
	Transform PlayButton;
	Transform IAPButton;
	Transform LeaderBoardButton;
	Transform UnlockAllButton;
	Transform GameOverLeaderBoardButton;
	Transform GiftButton;
	public GameObject HomeButton;
	public GameObject UnlockAll;

	void GetMenuButtons()
	{
		// Relies on a fixed child order under Menu (note GameOverLeaderBoardButton is child 8 and
		// GiftButton is child 9); reordering the hierarchy swaps the wrong buttons.
		MoreGamesFeaturingButton = Menu.transform.GetChild(0);
		RemoveAdsButton = Menu.transform.GetChild(1);
		ShareButton = Menu.transform.GetChild(2);
		SoundButton = Menu.transform.GetChild(3);
		PlayButton = Menu.transform.GetChild(4);
		IAPButton = Menu.transform.GetChild(5);
		LeaderBoardButton = Menu.transform.GetChild(6);
		UnlockAllButton = Menu.transform.GetChild(7);
		GiftButton = Menu.transform.GetChild(9);
		GameOverLeaderBoardButton = Menu.transform.GetChild(8);
	}
	public void UnlockCharacters()
	{
		// Cockpit is notified before the purchase flow or the offline dialog takes over.
		Cockpit.WillLeaveForActions();
		if(Utils.IsOnline)
		{
			SSCustomActionButton.InAppPurchaseStarted();
			IAP.Purchase(IAPProductEnum.UnlockAll, (bool success) => {
				if(success)
				{
					FlurryAnalytics.logEvent("UnlockAll", false);
					UnlockIAPandDiamond();
				}
				// The purchase-ended call runs whether or not the purchase succeeded, ending the
				// in-purchase state that InAppPurchaseStarted began.
				SSCustomActionButton.InAppPurhaseEnded();
			});
		}
		else
		{
			Cockpit.ShowNoConnectivityDialog();
		}
	}
	public void ChangeRemoveAdsButton()
	{
		RemoveAdsButton.gameObject.GetComponent<RemoveAdsButtonScript>().ChangeRemoveAdsButton();
	}
	/// <summary>
	/// Static so other code can call it without a reference, but it still needs instance set by
	/// Awake. It unlocks every GameItem and IAPItem skin by list index and records the unlock-all,
	/// ad-free and coin-doubler state. Then it refreshes the owned-skin count, hides the unlock
	/// button and updates the remove-ads button.
	/// </summary>
	public static void UnlockIAPandDiamond()
	{
		List<SSSkin> skins = SingletonGO<SSManager>.Instance.skinsArr;
		for(int i = 0; i < skins.Count; i++)
        {
            SSSkin skin = skins[i];
            if(skin.skinInfo.skinType == SSSkin.SSSkinType.GameItem || skin.skinInfo.skinType == SSSkin.SSSkinType.IAPItem)
            {
                SingletonGO<SSManager>.Instance.UnlockSkin(i);
            }
        }
		PL_Prefs.UnlockAll = true;
		// -1 is stored as the next character under "LastChar".
		SSCustomActionButton.NextCharacter = -1;
		ExtendedPlayerPrefs.SetInt("LastChar", SSCustomActionButton.NextCharacter);
		Cockpit.AdsFreeAcquired();
		SecurePlayerPrefs.SetInt("CoinDoubler", 1, "PREFS_PASSWORD_PLACEHOLDER");
		GameObject.FindGameObjectWithTag("PlanktonsCount").GetComponent<Text>().text = SingletonGO<SSManager>.Instance.GetOwnedSkins().ToString();
		instance.UnlockAllButton.gameObject.SetActive(false);
		instance.ChangeRemoveAdsButton();
		SSCharacterUnlock.instance.CheckIfCharactersReadyToUnlock();
	}
}
