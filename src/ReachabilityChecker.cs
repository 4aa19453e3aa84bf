/*
 * Returns whether the device is online, showing an Android message asking to connect when it is
 * not.
 */
using UnityEngine;

public class ReachabilityChecker : MonoBehaviour {

	public static bool IsReachable()
	{
		InternetChecker check = new InternetChecker ();
		if (!check.IsOnline ()) {
			AndroidMessage.Create("Planktons", "Please connect to the internet to use this feature.");
			return false;
		}

		return true;
	}
	
}
