/*
 * Drives the timed diamond gift button. UpdateButton runs from Awake, from every Update and after
 * each click; it shows a countdown until the gift manager reports a gift ready, then switches once
 * to the animated gift icon. ButtonClick collects the gift only after that ready state has been
 * shown, paying a random diamond amount through RaiseDiamonds; otherwise it plays a locked sound.
 * DidShowGift is the state that links the display path and the click path.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using QUADETRA.QUADETRAGifts;
using QUADETRA.QUADETRAUtils;

public class GiftButtonScript : MonoBehaviour
{
    
	Image ButtonBG;
	GameObject GiftReadyGameObject;
	Text ButtonText;
	GiftManager GiftManagerInstance;
	GameObject DiamondsReward;
    public GameObject ScoreFloaterPrefab;

	void Awake()
    {
        ButtonBG = GetComponent<Image>();
		// Children are found by index, so the hierarchy order must be: ready icon, then countdown
		// text, then reward object.
		GiftReadyGameObject = transform.GetChild(0).gameObject;
		ButtonText = transform.GetChild(1).GetComponent<Text>();
		DiamondsReward = transform.GetChild(2).gameObject;

        GiftManagerInstance = GiftsFactory.GetGiftManager(GiftsIdentifiers.Diamonds);
        // Gives the ready icon an endless yoyo wobble, a 15 degree punch about z over half a
        // second.
        GiftReadyGameObject.transform.DOPunchRotation (new Vector3(0, 0, 15), .5f, 10, 45).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InQuint);

        UpdateButton();
    }
    private const int MAX_DIAMOND_RAISE = 35;
    private const int MIN_DIAMOND_RAISE = 5;
    private const float MIN_CHAR_PERCENT = 0.2f;
    private const float MAX_CHAR_PERCENT = 0.4f;


    void RaiseDiamonds()
    {
        // The reward is 20 to 40 percent of the price of the next skin to unlock, with the index
        // clamped into the diamond-priced range. For a price of 100 and a roll of 0.3, this gives
        // 30.
        var ScoreToRaise = (int)(UnityEngine.Random.Range(MIN_CHAR_PERCENT, MAX_CHAR_PERCENT) * SingletonGO<SSManager>.Instance.skinsArr[Mathf.Clamp(SSCustomActionButton.NextCharacter, GameManager.FIRST_DIAMOND_PURCHASE_CHARACTER_INDEX, SingletonGO<SSManager>.Instance.skinsArr.Count - 2)].skinInfo.currency.value);
        //NextCharacter == -1: All Characters Unlocked
        if (SSCustomActionButton.NextCharacter == -1)
            ScoreToRaise = MAX_DIAMOND_RAISE;
        if(PL_Prefs.UnlockAll)
            ScoreToRaise = MAX_DIAMOND_RAISE;
        // Keeps the reward between 5 and 35. A price of 200 rolled at 0.3 gives 60, which is cut
        // to 35.
        ScoreToRaise = Mathf.Clamp(ScoreToRaise, MIN_DIAMOND_RAISE, MAX_DIAMOND_RAISE);
        
        // The floating text shows the amount at once, while the diamond icon flies to the score
        // counter.
        GameObject Floater = ObjectPool.Spawn(ScoreFloaterPrefab, transform, Vector3.zero);
        Floater.SetActive(true);
        Floater.GetComponent<FloaterScript>().SetFloaterScore(ScoreToRaise);	

		DiamondsReward.SetActive(true);
		DiamondsReward.transform.localPosition = new Vector3(0,0,0);
		DiamondsReward.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		DiamondsReward.transform.DOMove(GameManager.instance.tDiamondsScore.transform.position, 0.25f);
		// The diamond count rises only when the shrink tween completes, a quarter second later.
		DiamondsReward.transform.DOScale(new Vector3(0.1f,0.1f,0.1f), 0.25f).OnComplete(()=>
		{
			MenuManager.instance.RaiseDiamondCount(ScoreToRaise);
			DiamondsReward.SetActive(false);
		});
    }

    private bool DidShowGift;
	public void ButtonClick()
	{
        // DidShowGift is true only after UpdateButton has seen a ready gift, so taps during the
        // countdown fall through to the locked sound.
        if (DidShowGift)
        {
            if (GiftManagerInstance != null)
            {
                RaiseDiamonds();
                GiftReadyGameObject.SetActive(false);
                GiftManagerInstance.CollectGift();
                // Clearing the flag lets the next UpdateButton show the countdown again.
                DidShowGift = false;
            }
        }
        else
        {
            GameObject.FindGameObjectWithTag("ShopLockedSound").GetComponent<AudioSource>().Play();
        }
		UpdateButton();
	}

    void Update()
    {
        UpdateButton();
    }


    private string TimeSpanToString(TimeSpan ts)
    {
        // One second is added so the display rounds up: 59.4 seconds left shows 01:00, not 00:59.
        ts = ts.Add(new TimeSpan(0, 0, 1));

        var st = string.Empty;
        // Hours appear only when nonzero, so 1 h 5 m 9 s reads 01:05:10 and 5 m 9 s reads 05:10.
        if (ts.Hours > 0)
            st = ts.Hours.ToString("D2") + ":" + ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2");
        else
            st = ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2");
        return st;
    }




    void UpdateButton()
    {
        if (GiftManagerInstance != null)
        {
            if (GiftManagerInstance.IsGiftReady())
            {
                // The guard makes the ready visuals switch once, not on every frame.
                if (!DidShowGift)
                {
                    DidShowGift = true;
                    ButtonText.text = String.Empty;
                    GiftReadyGameObject.SetActive(true);
                }
            }
            else
            {
                var timeLeft = GiftManagerInstance.TimeLeftToGift();
                ButtonText.text = TimeSpanToString(timeLeft);
            }
        }
    }
}
