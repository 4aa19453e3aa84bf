/*
 * Leaderboard button that, when online, tells Cockpit the app will leave and asks GameServices to
 * show the all-time Android leaderboard. It listens to GameServices.BackFromAuthentication only
 * while enabled.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRAUtils;
using Prime31;

public class LeaderboardButtonScript : BaseInternetButtonScript
{
    public AndroidLeaderboards AndroidLeaderboard;
    public iOSLeaderboards iosLeaderboard;

	public static event Action ButtonClicked;

    void OnEnable()
    {
		GameServices.BackFromAuthentication += BackFromAuthentication;
    }
    void OnDisable()
    {        
        GameServices.BackFromAuthentication -= BackFromAuthentication;
    }

    protected override void ButtonClickAction()
    {
		Cockpit.WillLeaveForActions();
    	Singleton<GameServices>.Instance.ShowLeaderboard(AndroidLeaderboard, TimeScope.AllTime);
    } 
	private void BackFromAuthentication()
    {
		// Clicked is true only within EnableClickingBuffer seconds of a tap, so the leaving signal
		// is repeated only when authentication returns right after a click.
		if (Clicked)
		{
	        Cockpit.WillLeaveForActions();
		}
	}
}
