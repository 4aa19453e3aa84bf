/*
 * Waits in real time, so the delay still ends while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

public static class CoroutineUtil {

	public static IEnumerator WaitForRealSeconds(float time)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}
}
