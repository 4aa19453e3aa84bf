using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Shows the platform leaderboard UI and signs the local user in first when needed. It also reports
/// scores to the social platform.
/// </summary>
public class GameServices
{
	public static event Action BackFromAuthentication;

	public void ShowLeaderboard(AndroidLeaderboards leaderboard, TimeScope timeScope)
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
			return;
		}
		Social.localUser.Authenticate((bool success) => {
			// Raised on every authentication result, success or failure. The UI opens only on
			// success.
			if(BackFromAuthentication != null)
				BackFromAuthentication();
			if(success)
				Social.ShowLeaderboardUI();
		});
	}

	public void PostScore(int score, AndroidLeaderboards leaderboard)
	{
		Social.ReportScore(score, leaderboard.ToString(), (bool success) => { });
	}
}
