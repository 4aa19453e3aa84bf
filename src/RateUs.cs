using UnityEngine;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRACockpit;
using QUADETRA.QUADETRANative;

/// <summary>
/// Counts game overs and shows a rating dialog when the count reaches GameOversToAsk. Choosing Rate
/// sets Cockpit's leaving flag and then opens StoreUrl.
/// </summary>
public class RateUs
{
	public static int GameOversToAsk = 3;
	public static string StoreUrl = "https://play.google.com/store/apps/details?id=com.example.planktons";
	static int nGameOvers = 0;

	public static void Activate()
	{
		nGameOvers++;
		// Equality, not >=, means the dialog shows once per run. With 3, the third game over asks
		// and later ones don't, because the static counter is never reset.
		if(nGameOvers != GameOversToAsk)
			return;
		SingletonGO<DialogManager>.Instance.Dialog("Rate Us", "Enjoying Planktons? Please rate it!", "Later", "Rate", (string clickedBtnId) => {
			// Only the id "1" opens the store. Any other choice closes the dialog with nothing
			// done.
			if(clickedBtnId == "1")
			{
				Cockpit.WillLeaveForActions();
				Application.OpenURL(StoreUrl);
			}
		});
	}
}
