/*
 * Rewarded video button that, when online, shows a video if the ads manager has one ready, and
 * otherwise only logs a debug message.
 */
using System;
using UnityEngine;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRALogger;
using QUADETRA.QUADETRAUtils;

public class RewardedVideoButtonScript : BaseInternetButtonScript 
{
	protected override void ButtonClickAction()
	{
		AdsManager adsManager = SyncObject<AdsManager>.Instance;
		if(adsManager.HasRewardedVideo())
			adsManager.ShowRewardedVideo();
		else
			Logger.d(Logger.Type.Cockpit,"Rewarded video not available.");
	}
}
