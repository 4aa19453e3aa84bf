/*
 * Base for interstitial promotion providers: check availability, show, and report whether one is
 * showing.
 */
using UnityEngine;

public abstract class PromotionProvider : MonoBehaviour {

	public abstract void showInterstitial ();
	public abstract bool hasInterstitial ();

    public abstract bool AdIsShowing();
}
