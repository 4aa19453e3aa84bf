/*
 * Buy button for a consumable product. When online, it tells Cockpit the app will leave, starts
 * the purchase, and forwards the result to a static event shared by all instances.
 */
using System;
using UnityEngine;
using QUADETRA.QUADETRACockpit;
using QUADETRA.POAIAP;
using Prime31;

public class PurchaseConsumableItemScript : BaseInternetButtonScript
{
	public IAPProductEnum ConsumableItem;
	public static event Action<bool> OnConsumableItemPurchased;

    protected override void ButtonClickAction()
    {
		Cockpit.WillLeaveForActions();
		IAP.Purchase(ConsumableItem,
			(bool success) =>
			{
				// RestoreIAPButtonScript listens here and reruns a restore to credit and consume
				// bought gems.
				if(OnConsumableItemPurchased!=null)
					OnConsumableItemPurchased(success);
			});
    }
}
