using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The revive button: shows the cost in diamonds and counts down. A click raises TimerClicked,
/// running out raises TimerFinished; StopTimer never raises it.
/// </summary>
public class ReviveTimer : MonoBehaviour
{
    public static event Action TimerClicked;
    public static event Action TimerFinished;

    public Text CostText;
    public Text SecondsText;

    private int ReviveCost;
    private float TimeLeft;
    private bool bIsCounting;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnTimerClicked);
    }

    void Update()
    {
        if (bIsCounting)
        {
            TimeLeft -= Time.deltaTime;
            SecondsText.text = Math.Ceiling(Math.Max(TimeLeft, 0f)).ToString();
            if (TimeLeft <= 0f)
            {
                bIsCounting = false;
                gameObject.SetActive(false);
                if (TimerFinished != null)
                {
                    TimerFinished();
                }
            }
        }
    }

    private void OnTimerClicked()
    {
        if (TimerClicked != null)
        {
            TimerClicked();
        }
    }

    public int GetReviveCost()
    {
        return ReviveCost;
    }

    public void StartTimer(int reviveCost, float seconds)
    {
        ReviveCost = reviveCost;
        TimeLeft = seconds;
        CostText.text = reviveCost.ToString();
        SecondsText.text = Math.Ceiling(seconds).ToString();
        bIsCounting = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the timer. With bOpenGemsShop the countdown only pauses while the gem shop is open
    /// and goes on when the shop is left.
    /// </summary>
    public void StopTimer(bool bOpenGemsShop, bool bGameOver)
    {
        bIsCounting = false;
        gameObject.SetActive(false);
        if (bOpenGemsShop)
        {
            MenuManager.GemsMenuExitTimerEvent += ResumeTimer;
            MenuManager.instance.EnterGemsPurchaseMenu(true);
        }
    }

    private void ResumeTimer()
    {
        MenuManager.GemsMenuExitTimerEvent -= ResumeTimer;
        gameObject.SetActive(true);
        bIsCounting = true;
    }
}
