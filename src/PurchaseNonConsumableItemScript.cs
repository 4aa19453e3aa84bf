/*
 * Buy button for a non-consumable product. When online, it tells Cockpit the app will leave,
 * starts the purchase, and republishes the success flag through a static event shared across
 * instances.
 */
using System;
using UnityEngine;
using QUADETRA.QUADETRACockpit;
using QUADETRA.POAIAP;

public class PurchaseNonConsumableItemScript : BaseInternetButtonScript
{
	public IAPProductEnum NonConsumableItem;
	public static event Action<bool> OnNonConsumableItemPurchased;
    protected override void ButtonClickAction()
    {
		Cockpit.WillLeaveForActions();
		IAP.Purchase(
			NonConsumableItem, 
			(bool success) =>
		    {
				if(OnNonConsumableItemPurchased!=null)	
					OnNonConsumableItemPurchased(success);
		    });
    }
}
