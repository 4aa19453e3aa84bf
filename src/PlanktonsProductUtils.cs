/*
 * Shares an invite on Android by building an ACTION_SEND intent of type text/plain. Its text is
 * the invite message, a newline and a fixed link, and the intent is started from the current Unity
 * activity.
 */
using UnityEngine;
using Prime31;
using QUADETRA.QUADETRAUtils;

public class PlanktonsProductUtils
{
    public static void ShowInviteView(string inviteText)
    {
		string siteUrl = "http://invite.example/game";

		// The AndroidJavaClass bridge works only in the Android player.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), inviteText + "\n" + siteUrl);
				
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
    }
}
