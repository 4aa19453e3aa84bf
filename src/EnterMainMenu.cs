/*
 * Drives the menu screens around a round: sliding the title, main menu, gems menu and game-over
 * score in and out with DOTween, and swapping which menu buttons are shown. LaunchGame hides
 * everything and then hands over to StartGamePlease, which shows the tutorial or fires the level
 * start. LaunchGameOver brings the menu back with the score and posts it. BackToMainMenu reverses
 * the game-over button swaps. Ad and purchase events turn menu interactivity off and back on, and
 * a finished rewarded video credits diamonds via RewardedVideoFinished and OriginalScale.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using QUADETRA.Utils;

public class EnterMainMenu : MonoBehaviour
{
    public GameObject BasicJelly;
    public Transform PlanktonsTitle;
    public GameObject ScoreGameOver;
    public GameObject BestScoreGameplay;
    public GameObject Menu;
    public GameObject GameManager;
    public GameObject Tutorial;
    /// <summary>
    /// True while the tutorial overlay waits for a touch; Update polls touches only in this state.
    /// </summary>
    private bool TutorialRunning;
    /// <summary>
    /// Best score read at the first LaunchGame; it stays 0 until then and is re-read while it is
    /// still 0.
    /// </summary>
    private int FirstBestScore;

    /// <summary>
    /// Static, so the count of started games survives across instances of this component; it
    /// decides whether LaunchGame shows an interstitial.
    /// </summary>
    private static int DidReplay = 0;

    private Tweener tScaler;

    public Transform SliderPanel;

    private CanvasGroup ShopCanvasGroup;

    /// <summary>
    /// Static count of game-over screens; the rewarded video button is offered when it is a
    /// multiple of 3.
    /// </summary>
    private static int ShowVideo = 0;

    public GameObject DiamondsCanvas;

    public GameObject MoreGamesFeaturing;

    public GameObject ShareButton;

    public GameObject PleaseWait;
    public GameObject ScoreFloater;
    public GameObject NewRecord;
    public GameObject GemsMenu;
    /// <summary>
    /// Shared by the enter and exit gems transitions; each completes the previous sequence before
    /// building a new one, so slides never overlap.
    /// </summary>
    Sequence tGemsMenuSequnce;
    /// <summary>
    /// Interactable state of Menu saved by DisableButtons and restored to both menus by
    /// EnableButtons around an interstitial.
    /// </summary>
    private bool bEnableButtons;
    public GameObject ExitGemsButton;
    public GameObject EnterGemsButton;
    Tweener tTitleTweener;

    Tweener tDiamondRotationTween, tCartRotationTween;

    private bool bIsInGameOverMenu;

    public int GameScore;

    /// <summary>
    /// Looping squash tweens of the slider panel children; ShowAvatars and HideAvatars kill every
    /// entry here.
    /// </summary>
    public List<Tweener> lstTweeners = new List<Tweener>();


    Color32 RewardedVideoColor;
    public Sprite[] RewardedVideoSprites;
    private Tweener RewardedVideoColorTween, RewardedVideoScaleTween;

    /// <summary>
    /// Diamonds credited per finished rewarded video; CheckRewardedVideoCurrency overwrites this
    /// default.
    /// </summary>
    private int DiamondsToAdd = 5;

    void Start()
    {
        Transform RewardedVideoTransform = DiamondsCanvas.transform.GetChild(1);
        CheckRewardedVideoCurrency();

        GameScore = 0;
        ShopCanvasGroup = GameObject.FindGameObjectWithTag("SliderPanel").GetComponent<CanvasGroup>();

        // Unsubscribed in OnDestroy, so a destroyed menu no longer takes the reward.
        RewardedVideoScript.RewardedVideoFinishedEvent += RewardedVideoFinished;
    }

    void OnDestroy()
    {
        RewardedVideoScript.RewardedVideoFinishedEvent -= RewardedVideoFinished;
    }

    void RewardedVideoFinished(bool obj)
    {
        // Only a true result plays the punch and credits diamonds; after a 0.3 s delay,
        // OriginalScale runs on completion and adds the reward.
        if (obj)
        {
            DiamondsCanvas.transform.GetChild(0).
                DOPunchScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f, 10, 1).
                SetDelay(0.3f).
                OnComplete(() => { OriginalScale(); });

        }
    }

    /// <summary>
    /// Picks the reward tier from skin ownership and restarts the button's looping highlight. Skin
    /// 16 gives sprite 0, teal and 15 diamonds; otherwise skin 10 gives sprite 1, yellow and 10;
    /// otherwise sprite 2, teal and 5.
    /// </summary>
    void CheckRewardedVideoCurrency()
    {
        // Earlier infinite loops are killed first, so repeated calls from LaunchGameOver do not
        // stack tweens on the same image.
        RewardedVideoColorTween.Kill(false);
        RewardedVideoScaleTween.Kill(false);

        Transform RewardedVideoTransform = DiamondsCanvas.transform.GetChild(1);
        Image img = RewardedVideoTransform.GetComponent<Image>();

        if (QUADETRA.Utils.SingletonGO<SSManager>.Instance.IsSkinOwned(16))
        {
            img.sprite = RewardedVideoSprites[0];
            RewardedVideoColor = ColorManager.Teal;
            DiamondsToAdd = 15;
        }
        else
        {
            if (QUADETRA.Utils.SingletonGO<SSManager>.Instance.IsSkinOwned(10))
            {
                img.sprite = RewardedVideoSprites[1];
                RewardedVideoColor = ColorManager.Yellow;
                DiamondsToAdd = 10;
            }
            else
            {

                img.sprite = RewardedVideoSprites[2];
                RewardedVideoColor = ColorManager.Teal;
                DiamondsToAdd = 5;
            }
        }

        // Reset to blue and the 1.65 base scale so the new loop starts from a known state.
        img.color = ColorManager.Blue;
        RewardedVideoTransform.localScale = new Vector3(1.65f, 1.65f, 1.65f);
        //Start Tween
        
        RewardedVideoColorTween = img.DOColor(RewardedVideoColor, 0.5f).SetLoops(-1, LoopType.Yoyo);
        // Each punch step snaps the scale back to 1.65, so the looping punch cannot drift the
        // button's size over time.
        RewardedVideoScaleTween = RewardedVideoTransform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.5f, 2, 0.25f)
            .OnStepComplete(() =>
            {
                RewardedVideoTransform.localScale = new Vector3(1.65f, 1.65f, 1.65f);
            })
            .SetLoops(-1, LoopType.Yoyo);


    }

    public void PostGameScore(int score)
    {
        // Stored here and later posted by LaunchGameOver.
        GameScore = score;
    }

    /// <summary>
    /// The banner is hidden on entry, and ExitGemsMenu shows it again only on the game-over screen.
    /// The buttons stay disabled until the slide ends, so a second tap cannot start a competing
    /// transition.
    /// </summary>
    public void EnterGemsPurchaseMenu()
    {
        GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().HideBanner();

        tGemsMenuSequnce.Complete();
        Menu.GetComponent<CanvasGroup>().interactable = false;
        EnterGemsButton.GetComponent<Button>().interactable = false;
        ExitGemsButton.GetComponent<Button>().interactable = false;

        // Menu drops to -1406 in 0.25 s, then GemsMenu rises to -50 in 0.2 s. On completion Menu
        // stays non-interactable; only the gems panel and its buttons are enabled.
        tGemsMenuSequnce = DOTween.Sequence()
            .Append(Menu.transform.DOLocalMoveY(-1406, 0.25f))
            .Append(GemsMenu.transform.DOLocalMoveY(-50, 0.2f))
            .OnComplete(() =>
            {
                GemsMenu.GetComponent<CanvasGroup>().interactable = true;
                EnterGemsButton.GetComponent<Button>().interactable = true;
                ExitGemsButton.GetComponent<Button>().interactable = true;

            }).Play();
    }


    /// <summary>
    /// Completing the previous shakes first puts them at their end state, so rapid failures do not
    /// stack rotations. Both shakes end by forcing the angles back to zero.
    /// </summary>
    public void CharacterUnlockFailed()
    {
        tCartRotationTween.Complete();
        tDiamondRotationTween.Complete();

        tCartRotationTween = EnterGemsButton.transform.DOPunchRotation(new Vector3(0, 0, 15), 0.5f, 10, 45).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InQuint)
                .OnComplete(() =>
                {
                    EnterGemsButton.transform.eulerAngles = Vector3.zero;
                });

        tDiamondRotationTween = DiamondsCanvas.transform.GetChild(0)
                        .DOPunchRotation(new Vector3(0, 0, 15), 0.5f, 10, 45).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InQuint)
                        .OnComplete(() =>
                        {
                            DiamondsCanvas.transform.GetChild(0).eulerAngles = Vector3.zero;
                        });
    }

    public void CharacterUnlockSucceeded()
    {
        GameManager.GetComponent<GameManager>().CheckBlinkingImage();
    }
    
    public void ExitGemsMenu()
    {
        // Mirror of EnterGemsPurchaseMenu: GemsMenu leaves to -1406, then Menu returns to -50, and
        // Menu and both buttons become interactable at the end.
        tGemsMenuSequnce.Complete();

        GemsMenu.GetComponent<CanvasGroup>().interactable = false;
        EnterGemsButton.GetComponent<Button>().interactable = false;
        ExitGemsButton.GetComponent<Button>().interactable = false;


        tGemsMenuSequnce = DOTween.Sequence()
            .Append(GemsMenu.transform.DOLocalMoveY(-1406, 0.25f))
            .Append(Menu.transform.DOLocalMoveY(-50, 0.2f))
            .OnComplete(() =>
            {
                Menu.GetComponent<CanvasGroup>().interactable = true;
                EnterGemsButton.GetComponent<Button>().interactable = true;
                ExitGemsButton.GetComponent<Button>().interactable = true;

            }).Play();

        if (bIsInGameOverMenu)
        {
            GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().ShowBanner();
        }
    }

    private void EnableButtons()
    {
        // Restores the value DisableButtons saved, so a menu that was already locked before the
        // interstitial stays locked.
        Menu.GetComponent<CanvasGroup>().interactable = bEnableButtons;
        GemsMenu.GetComponent<CanvasGroup>().interactable = bEnableButtons;
    }

    private void DisableButtons()
    {
        // The state is saved before forcing false; only Menu's state is recorded, and it is
        // applied to both groups.
        bEnableButtons = Menu.GetComponent<CanvasGroup>().interactable;
        Menu.GetComponent<CanvasGroup>().interactable = false;
        GemsMenu.GetComponent<CanvasGroup>().interactable = false;
    }

    /// <summary>
    /// Any purchase result (success, failure, ads removed, coin doubler) hides the wait overlay and
    /// unlocks both menus.
    /// </summary>
    private void EnableButtonsShowPleaseWait()
    {
        PleaseWait.SetActive(false);
        Menu.GetComponent<CanvasGroup>().interactable = true;
        GemsMenu.GetComponent<CanvasGroup>().interactable = true;
    }

    private void DisableButtonsShowPleaseWait()
    {
        PleaseWait.SetActive(true);
        Menu.GetComponent<CanvasGroup>().interactable = false;
        GemsMenu.GetComponent<CanvasGroup>().interactable = false;
    }

    /// <summary>
    /// The parameter is ignored; both menus are unlocked regardless of the video result.
    /// </summary>
    private void EnableButtonsRewarded(bool b)
    {
        Menu.GetComponent<CanvasGroup>().interactable = true;
        GemsMenu.GetComponent<CanvasGroup>().interactable = true;
    }

    private void DisableButtonsRewarded(bool b)
    {
        Menu.GetComponent<CanvasGroup>().interactable = false;
        GemsMenu.GetComponent<CanvasGroup>().interactable = false;
    }

    void OnEnable()
    {
        // Clicks that start a store purchase lock the menus behind PleaseWait until an
        // OpenIABManager result event unlocks them.
        SSCustomActionButton.CoinDoublerClickedEvent += DisableButtonsShowPleaseWait;
        RemoveAdsButtonScript.ButtonClickedEvent += DisableButtonsShowPleaseWait;
        PurchaseGems.ButtonClickedEvent += DisableButtonsShowPleaseWait;


        OpenIABManager.gems100PurchasedEvent += EnableButtonsShowPleaseWait;
        OpenIABManager.gems250PurchasedEvent += EnableButtonsShowPleaseWait;
        OpenIABManager.gems1000PurchasedEvent += EnableButtonsShowPleaseWait;

        OpenIABManager.purchaseFailedEvent += EnableButtonsShowPleaseWait;

        OpenIABManager.adsRemovedEvent += EnableButtonsShowPleaseWait;

        OpenIABManager.coinDoublerPurchasedEvent += EnableButtonsShowPleaseWait;

        AdsManager.RewardedVideoStartedEvent += DisableButtonsRewarded;

        AdsManager.RewardedVideoFinishedEvent += EnableButtonsRewarded;

        AdsManager.InterstitialWillShowEvent += DisableButtons;
        AdsManager.InterstitialDidCloseEvent += EnableButtons;

    }

    void OnDisable()
    {
        // Every handler added in OnEnable is removed here, so a disabled menu does not react to
        // store or ad events.
        SSCustomActionButton.CoinDoublerClickedEvent -= DisableButtonsShowPleaseWait;
        RemoveAdsButtonScript.ButtonClickedEvent -= DisableButtonsShowPleaseWait;

        OpenIABManager.gems100PurchasedEvent -= EnableButtonsShowPleaseWait;
        OpenIABManager.gems250PurchasedEvent -= EnableButtonsShowPleaseWait;
        OpenIABManager.gems1000PurchasedEvent -= EnableButtonsShowPleaseWait;
        PurchaseGems.ButtonClickedEvent -= DisableButtonsShowPleaseWait;

        OpenIABManager.purchaseFailedEvent -= EnableButtonsShowPleaseWait;
        OpenIABManager.adsRemovedEvent -= EnableButtonsShowPleaseWait;
        OpenIABManager.coinDoublerPurchasedEvent -= EnableButtonsShowPleaseWait;

        AdsManager.RewardedVideoStartedEvent -= DisableButtonsRewarded;

        AdsManager.RewardedVideoFinishedEvent -= EnableButtonsRewarded;
        AdsManager.InterstitialWillShowEvent -= DisableButtons;
        AdsManager.InterstitialDidCloseEvent -= EnableButtons;
    }

    /// <summary>
    /// Credits the reward by parsing the displayed count, adding DiamondsToAdd and saving the sum
    /// under "Diamond". For example, a shown "40" with a tier of 10 becomes "50". int.Parse throws
    /// if the text is not an integer.
    /// </summary>
    void OriginalScale()
    {
        GameObject.FindGameObjectWithTag("EatDiamondSound").GetComponent<AudioSource>().Play();

        DiamondsCanvas.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
        DiamondsCanvas.GetComponent<Text>().text = (int.Parse(DiamondsCanvas.GetComponent<Text>().text) + DiamondsToAdd).ToString();
        QUADETRA.QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt("Diamond", int.Parse(DiamondsCanvas.GetComponent<Text>().text));

        FlurryAnalytics.Instance().LogEvent("RewardedVideoCompleted");

        GameManager.GetComponent<GameManager>().CheckBlinkingImage();
    }

    /// <summary>
    /// Hides both score displays and reopens the skin store only if the shop group is already
    /// interactable. All buttons are enabled only when the title reaches 870.
    /// </summary>
    private void LaunchMainMenu()
    {

        bIsInGameOverMenu = false;

        ScoreGameOver.SetActive(false);
        BestScoreGameplay.SetActive(false);
        if (ShopCanvasGroup.interactable)
        {
            ShowAvatars();
        }
        // The running title tween is killed before a new one is assigned, so its completion
        // callback from a previous transition cannot fire later.
        tTitleTweener.Kill(false);
        tTitleTweener = PlanktonsTitle.DOLocalMoveY(870, 0.7f).SetEase(Ease.InOutElastic).OnComplete(() => { ActivateAllButtons(); });
        Menu.transform.DOLocalMoveY(-50, 0.7f).SetEase(Ease.InOutElastic);
    }

    void ActivateAllButtons()
    {
        ShopCanvasGroup.interactable = true;
        Menu.GetComponent<CanvasGroup>().interactable = true;
        GemsMenu.GetComponent<CanvasGroup>().interactable = true;
        EnterGemsButton.GetComponent<Button>().interactable = true;
        ExitGemsButton.GetComponent<Button>().interactable = true;
    }

    void DisableAllButtons()
    {
        ShopCanvasGroup.interactable = false;
        Menu.GetComponent<CanvasGroup>().interactable = false;
        GemsMenu.GetComponent<CanvasGroup>().interactable = false;
        EnterGemsButton.GetComponent<Button>().interactable = false;
        ExitGemsButton.GetComponent<Button>().interactable = false;
    }


    /// <summary>
    /// Posts GameScore, so PostGameScore must run before this. The displayed score is copied from
    /// the gameplay text, not taken from GameScore.
    /// </summary>
    private void LaunchGameOver()
    {
        //Post High Score
        GameObject.FindGameObjectWithTag("GooglePlayManager").GetComponent<GameServiceManager>().PostHighScore(GameScore);

        //Show Video Reward
        bIsInGameOverMenu = true;

        EnterGemsButton.SetActive(true);

        NewRecord.GetComponent<SpriteRenderer>().enabled = false;
        // With the counter at 3, 6, 9 and so on, the tier is refreshed and the video button is
        // shown.
        ShowVideo++;
        if (ShowVideo % 3 == 0)
        {
            CheckRewardedVideoCurrency();
            DiamondsCanvas.GetComponent<RewardedVideoScript>().ShowVideoButton();
        }

        ScoreGameOver.SetActive(true);
        ScoreGameOver.GetComponent<Text>().text = BestScoreGameplay.transform.GetChild(0).GetComponent<Text>().text;
        BestScoreGameplay.SetActive(false);
        // Invoked by method name, so renaming ShowAvatars breaks this call silently.
        Invoke("ShowAvatars", 0.8f);

        // Buttons, the rate-us trigger and the banner wait until the score has settled at y 944
        // after 1 s.
        ScoreGameOver.transform.DOLocalMoveY(944, 1).SetEase(Ease.InOutElastic).OnComplete(() =>
        {
            ActivateAllButtons();
            RateUs.EndOfGameTriggerRateUs("https://play.google.com/store/apps/details?id=com.example.planktons");
            GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().ShowBanner();
        });

        Menu.transform.DOLocalMoveY(-50, 1).SetEase(Ease.InOutElastic);


        // Passing the same child twice shrinks and regrows one button in place; the pairs after it
        // (1 to 0, 3 to 2, 6 to 4) are the reverse of those in BackToMainMenu.
        SwapButtons(Menu.transform.GetChild(0), Menu.transform.GetChild(0), 0);
        SwapButtons(Menu.transform.GetChild(7), Menu.transform.GetChild(7), 0);

        SwapButtons(Menu.transform.GetChild(1), Menu.transform.GetChild(0), 0);
        SwapButtons(Menu.transform.GetChild(3), Menu.transform.GetChild(2), 0);
        SwapButtons(Menu.transform.GetChild(6), Menu.transform.GetChild(4), 0);

        MoreGamesFeaturing.GetComponent<MoreGamesFeaturing>().Generate();
    }

    /// <summary>
    /// Two paths, chosen by whether DisappearButton has a BreathingButton. With one, its breath is
    /// stopped and only AppearButton is shrunk, regrown to 1.3 after the delay, and set breathing.
    /// Without one, both transforms need an ElasticButton: DisappearButton shrinks, the two active
    /// states swap, and AppearButton grows to 1.45.
    /// </summary>
    public void SwapButtons(Transform DisappearButton, Transform AppearButton, float delay)
    {
        Sequence mySequence = DOTween.Sequence();

        if (DisappearButton.gameObject.GetComponent<BreathingButton>() != null)
        {
            DisappearButton.gameObject.GetComponent<BreathingButton>().KillBreath();
            mySequence
                .Append(
                    AppearButton.DOScale(0, 0.2f).SetEase(Ease.InBack)
                        .OnComplete(() =>
                        {
                            // Forces an exact zero after the shrink, so the following grow starts
                            // from nothing.
                            AppearButton.localScale = new Vector3(0, 0);
                        })



                );
            mySequence.Append(
                AppearButton.DOScale(1.3f, 0.2f).SetDelay(delay).SetEase(Ease.InBack)
                    .OnComplete(() =>
                    {

                        AppearButton.gameObject.GetComponent<BreathingButton>().DoBreathe();
                    })


                );
        }
        else
        {
            // Breathing is stopped on both sides so it does not fight the scale tweens; it is
            // resumed only on AppearButton once it has grown.
            DisappearButton.gameObject.GetComponent<ElasticButton>().DoBreath = false;
            AppearButton.gameObject.GetComponent<ElasticButton>().DoBreath = false;
            mySequence
                .Append(
                    DisappearButton.DOScale(0, 0.2f).SetEase(Ease.InBack)
                        .OnComplete(() =>
                        {
                            DisappearButton.gameObject.SetActive(false);
                            AppearButton.gameObject.SetActive(true);


                            // The featured games are regenerated after every swap on this path, in
                            // addition to the call in LaunchGameOver.
                            MoreGamesFeaturing.GetComponent<MoreGamesFeaturing>().Generate();

                            AppearButton.localScale = new Vector3(0, 0);
                        })



                );
            mySequence.Append(
                AppearButton.DOScale(1.45f, 0.2f).SetDelay(delay).SetEase(Ease.InBack)
                    .OnComplete(() =>
                    {

                        AppearButton.gameObject.GetComponent<ElasticButton>().DoBreath = true;
                    })


                );
        }

        mySequence.Play();

    }

    /// <summary>
    /// Opens the skin store and restarts the idle squash on each slider child. Old tweens are
    /// killed first so children do not run two loops.
    /// </summary>
    void ShowAvatars()
    {
        //Enable INTERACTABLE
        QUADETRA.Utils.SingletonGO<SSManager>.Instance.ActivateSkinStore();

        foreach (Tweener t in lstTweeners)
        {
            t.Kill(false);
        }
        foreach (Transform carrotChild in SliderPanel.transform)
        {
            RectTransform rt = (RectTransform)carrotChild;
            // A pivot y of -1.2 places the pivot below the item, so the squash is anchored away
            // from its centre.
            rt.pivot = new Vector2(rt.pivot.x, -1.2f);

            carrotChild.localScale = new Vector3(1, 1, 1);
            
            // The scale is reset to 1 just before this, so every child loops between 1 and x
            // 1.045, y 0.92. The random 0 to 0.5 s start delay keeps the children out of step.
            lstTweeners.Add(carrotChild.DOScale(new Vector3(carrotChild.localScale.x + 0.045f, carrotChild.localScale.y - 0.08f), 0.37f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetDelay(Random.Range(0, 0.5f)));
        }
    }

    void HideAvatars()
    {
        foreach (Tweener t in lstTweeners)
        {
            t.Kill(false);
        }

        QUADETRA.Utils.SingletonGO<SSManager>.Instance.DeactivateSkinStore();
    }

    /// <summary>
    /// Buttons stay locked and the banner hidden; the score flies up to 2000 while the swaps below
    /// regrow their buttons after 0.9 s.
    /// </summary>
    public void BackToMainMenu()
    {
        bIsInGameOverMenu = false;

        DiamondsCanvas.GetComponent<RewardedVideoScript>().HideVideoButton();
        DisableAllButtons();
        GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().HideBanner();

        ScoreGameOver.transform.DOLocalMoveY(2000, 0.5f).SetEase(Ease.InOutElastic);

        const float delayAppear = 0.9f;

        SwapButtons(Menu.transform.GetChild(7), Menu.transform.GetChild(7), delayAppear);
        SwapButtons(Menu.transform.GetChild(5), Menu.transform.GetChild(5), delayAppear);
        SwapButtons(Menu.transform.GetChild(4), Menu.transform.GetChild(6), delayAppear);
        SwapButtons(Menu.transform.GetChild(0), Menu.transform.GetChild(1), delayAppear);
        SwapButtons(Menu.transform.GetChild(2), Menu.transform.GetChild(3), delayAppear);
    }

    /// <summary>
    /// Completes any gems slide, then snaps both panels to -1406 with zero-length tweens, so no
    /// menu is clickable as play begins.
    /// </summary>
    public void LaunchGame()
    {
        bIsInGameOverMenu = false;

        tGemsMenuSequnce.Complete();

        GemsMenu.GetComponent<CanvasGroup>().interactable = false;
        EnterGemsButton.SetActive(false);
        ExitGemsButton.SetActive(false);

        DisableAllButtons();
        GemsMenu.transform.DOLocalMoveY(-1406, 0f);
        Menu.transform.DOLocalMoveY(-1406, 0f);

        DiamondsCanvas.GetComponent<RewardedVideoScript>().HideVideoButton();

        // The first call does not show an interstitial; every later call does, because DidReplay
        // is incremented afterwards.
        if (DidReplay > 0)
        {
            GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().ShowInterstitial(AdsManager.POPs.C);
        }

        DidReplay++;

        GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().HideBanner();

        tTitleTweener.Kill(false);
        tTitleTweener = PlanktonsTitle.DOLocalMoveY(1856, 0.8f).SetEase(Ease.InOutElastic);


        HideAvatars();
        ScoreGameOver.transform.DOLocalMoveY(1856, 0.8f).SetEase(Ease.InOutElastic);

        tGemsMenuSequnce.Complete();
        GemsMenu.transform.DOLocalMoveY(-1406, 0.8f).SetEase(Ease.InOutElastic);
        // The gameplay score UI is set up and the tutorial or level start is triggered only once
        // the 0.8 s menu exit completes.
        Menu.transform.DOLocalMoveY(-1406, 0.8f).SetEase(Ease.InOutElastic).OnComplete(delegate
        {
            BestScoreGameplay.SetActive(true);
            if (FirstBestScore == 0)
            {
                FirstBestScore = GameManager.GetComponent<GameManager>().GetCurrentBestScore();
                BestScoreGameplay.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = FirstBestScore.ToString();
            }
            // The current-score text resets to "0"; LaunchGameOver later copies this text into the
            // game-over score.
            BestScoreGameplay.transform.GetChild(0).GetComponent<Text>().text = "0";
            ScoreGameOver.SetActive(false);
            HideAvatars();
            StartGamePlease();
        });
    }

    void Update()
    {
        if (TutorialRunning)
        {
            // Only the first touch counts: a touch whose world y is below 150 closes the tutorial
            // and starts the level, while touches higher up are ignored.
            if (Input.touchCount != 0)
            {
                Touch TouchPosition = Input.GetTouch(0);
                if (Camera.main.ScreenToWorldPoint(TouchPosition.position).y < 150)
                {
                    TutorialRunning = false;
                    Tutorial.SetActive(false);
                    EventerBus.Instance.FireEventer(new Eventer(EventerType.LevelStart));
                }
            }
        }
    }

    /// <summary>
    /// Static, so the tutorial count persists across instances of this component.
    /// </summary>
    private static int nTutorialCounter = 0;
    public void StartGamePlease()
    {
        // Tutorial is fired on every start, even when the overlay is skipped.
        EventerBus.Instance.FireEventer(new Eventer(EventerType.Tutorial));

        // The counter runs 0 to 5 for the first six starts, showing the overlay and waiting in
        // Update. From the seventh start the counter is 6 and LevelStart fires immediately.
        if (nTutorialCounter <= 5)
        {
            nTutorialCounter++;
            Tutorial.SetActive(true);
            TutorialRunning = true;
        }
        else
        {
            EventerBus.Instance.FireEventer(new Eventer(EventerType.LevelStart));
        }
    }

    public void RestartGame()
    {
        // Only sets the Animator trigger "RestartGame"; whatever follows depends on that
        // controller.
        GetComponent<Animator>().SetTrigger("RestartGame");
    }
}
