/*
 * Restores past store purchases, starting on its own in Start through the debounced,
 * online-checked ButtonClicked. For each returned product id, it first credits and consumes gem
 * packs, then maps non-consumables to unlocks: RemoveAds gives skin 13 and ads-free status,
 * GemDoubler gives skin 14 and a secure flag, three products give skins 10, 11 and 12, and
 * UnlockAll gives a full unlock. It also reruns the restore after every successful consumable
 * purchase.
 */
using System;
using UnityEngine;
using QUADETRA.QUADETRACockpit;
using QUADETRA.POAIAP;
using Prime31;
using QUADETRA.QUADETRAUtils;

public class RestoreIAPButtonScript : BaseInternetButtonScript
{
    public static event Action<string> OnProductRestored;
    protected override void ButtonClickAction()
    {
		IAP.RestoreIAP(
			(string productId)=>
		    {
				ConsumeConsumables(productId);

				// Ids are matched through the Android id table, and this branch grants skin 13
				// just as RemoveAdsButtonScript does on purchase.
				if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.RemoveAds]))
		        {
                    SingletonGO<SSManager>.Instance.UnlockSkin(13);
                    Cockpit.AdsFreeAcquired();
                }
				else if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.GemDoubler]))
				{
					SecurePlayerPrefs.SetInt("CoinDoubler", 1, "PREFS_PASSWORD_PLACEHOLDER");
                    SingletonGO<SSManager>.Instance.UnlockSkin(14);
                }
				else if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.PhillGates]))
				{
                    SingletonGO<SSManager>.Instance.UnlockSkin(10);
                }
				else if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.Rodrigo]))
				{
                    SingletonGO<SSManager>.Instance.UnlockSkin(11);
                }
				else if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.TwoLives]))
				{
                    SingletonGO<SSManager>.Instance.UnlockSkin(12);
                }
				else if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.UnlockAll]))
				{
                    MenuManager.UnlockIAPandDiamond();
				}
			});
    }
    void Start()
    {
        ButtonClicked();
    }
    void Awake()
    {
        // Subscribing in Awake and unsubscribing in OnDestroy keeps the static event from holding
        // a destroyed instance.
        PurchaseConsumableItemScript.OnConsumableItemPurchased += ConsumableItemPurchased;
    }
    void OnDestroy()
    {
        PurchaseConsumableItemScript.OnConsumableItemPurchased -= ConsumableItemPurchased;
    }
    /// <summary>
    /// Calls ButtonClickAction directly, which skips the click lock and the online check.
    /// </summary>
    void ConsumableItemPurchased(bool success)
    {
        // A bought gem pack is still held by the store, so the restore credits and consumes it.
        if (success)
            ButtonClickAction();
    }

    void ConsumeConsumables(string productId)
	{
		// Each matching pack adds its size to the diamond count and is consumed, so later restores
		// no longer return it. The analytics event includes the shop number, for example
		// Shop2_Gems250.
		if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.Gems100]))
		{
			FlurryAnalytics.logEvent("Shop"+PL_Prefs.ActiveShop+"_Gems100");
			MenuManager.instance.RaiseDiamondCount(100);
			GoogleIAB.consumeProduct(productId);
		}	
		if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.Gems250]))
		{
			FlurryAnalytics.logEvent("Shop"+PL_Prefs.ActiveShop+"_Gems250");
			MenuManager.instance.RaiseDiamondCount(250);
			GoogleIAB.consumeProduct(productId);
		}	
		if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.Gems500]))
		{
			FlurryAnalytics.logEvent("Shop"+PL_Prefs.ActiveShop+"_Gems500");
			MenuManager.instance.RaiseDiamondCount(500);
			GoogleIAB.consumeProduct(productId);
		}
		if (productId.Equals(IAPAndroidProductIdDict.ProductEnumToProductId[IAPProductEnum.Gems1000]))
		{
			FlurryAnalytics.logEvent("Shop"+PL_Prefs.ActiveShop+"_Gems1000");
			MenuManager.instance.RaiseDiamondCount(1000);
			GoogleIAB.consumeProduct(productId);
		}	
	}
}
