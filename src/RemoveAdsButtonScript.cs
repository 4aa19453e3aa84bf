/*
 * Remove-ads button that turns into a more-games link once ads are off; Awake and a successful
 * purchase both swap in MoreGamesSprite. While ads are on, a click marks an in-app purchase as
 * started and buys the product. On success it grants ads-free status and unlocks skin 13. The end
 * marker runs on success and failure alike.
 */
using System;
using UnityEngine;
using QUADETRA.QUADETRACockpit;
using QUADETRA.POAIAP;
using UnityEngine.UI;
using QUADETRA.QUADETRAUtils;
using Prime31;

public class RemoveAdsButtonScript : BaseInternetButtonScript 
{
	public IAPProductEnum RemoveAds;
	public static event Action<bool> OnRemoveAdsPurchased;
	public Sprite MoreGamesSprite;

    void Awake()
    {
        if(Cockpit.AdsFree)
            ChangeRemoveAdsButton();
    }

    public void ChangeRemoveAdsButton()
    {
        gameObject.GetComponent<Image>().sprite = MoreGamesSprite;
    }

    protected override void ButtonClickAction()
    {
		Cockpit.WillLeaveForActions();
        if (Cockpit.AdsFree)
        {
            // Once ads are off, the button opens a store page instead of buying.
            Application.OpenURL("http://play.google.com/store/apps/dev?id=0000000000000000000");
        }
        else
        {
            SSCustomActionButton.InAppPurchaseStarted();
            IAP.Purchase(RemoveAds,
                (bool success) =>
                {
                    if (success)
                    {
                        Cockpit.AdsFreeAcquired();
                        SingletonGO<SSManager>.Instance.UnlockSkin(13);
                        // If skin 13 is already equipped, its particles and info are refreshed
                        // right away.
                        if (SingletonGO<SSManager>.Instance.GetActiveSkinIndex() == 13)
                        {
                            SSCustomActionButton.UnlockSkinParticlesandInfo();
                        }

                        FlurryAnalytics.logEvent("Joan Plankoway");
                        gameObject.GetComponent<Image>().sprite = MoreGamesSprite;
                    }
                    if (OnRemoveAdsPurchased != null)
                        OnRemoveAdsPurchased(success);
                SSCustomActionButton.InAppPurhaseEnded();
                });
        }
    }
}
