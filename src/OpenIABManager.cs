/*
 * Connects the OpenIAB billing plugin to the game: Awake subscribes to billing events, and Start
 * maps each product id to the same SKU on the Google and iOS stores, then initialises billing.
 * Once billing is reported as supported, an inventory query runs, and owned remove-ads or
 * coin-doubler products found there, in a restore or in a new purchase are applied again. Gem
 * packs are granted on purchase and then consumed so they can be bought again. Each grant raises a
 * static event for other scripts and updates saved prefs and scene objects, while failed purchases
 * and restores raise purchaseFailedEvent.
 */
using UnityEngine;
using System;
using OnePF;
using UnityEngine.UI;
using DG.Tweening;
using QUADETRA;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using Selmeto;

public class OpenIABManager : MonoBehaviour { 
	public string googlePlayStoreKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	public string removeAdsProductId = "pldisableads";
	public string coinDoublerProductId = "plcoindoubler";
	public string gems100ProductId = "pl_gems100";
	public string gems250ProductId = "pl_gems250";
	public string gems1000ProductId = "pl_gems1000";
	Options options;
	
	/// <summary>
	/// Handlers are attached here, before Start calls OpenIAB.init, so events raised after init
	/// already find them.
	/// </summary>
	void Awake() {
		// Subscribe for basic events
		OpenIABEventManager.billingSupportedEvent						        +=	OnBillingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent					      +=	OnBillingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent				    +=	OnQueryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent					      +=	OnQueryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent						      +=	OnPurchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent							        +=	OnPurchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent				    +=	OnConsumeSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent					    +=	OnConsumeFailedEvent;
		OpenIABEventManager.transactionRestoredEvent  		            +=  OnTransactionRestoredEvent;
		OpenIABEventManager.restoreFailedEvent		                    +=  OnTransactionRestoreFailedEvent;
	}

	void Start() {
		// Every product id maps to itself on both stores; the mappings must be set before
		// OpenIAB.init at the end of this method reads them.
		OpenIAB.mapSku(gems100ProductId, OpenIAB_iOS.STORE, gems100ProductId);
		OpenIAB.mapSku(gems100ProductId, OpenIAB_Android.STORE_GOOGLE, gems100ProductId);

		OpenIAB.mapSku(gems250ProductId, OpenIAB_iOS.STORE, gems250ProductId);
		OpenIAB.mapSku(gems250ProductId, OpenIAB_Android.STORE_GOOGLE, gems250ProductId);

		OpenIAB.mapSku(gems1000ProductId, OpenIAB_iOS.STORE, gems1000ProductId);
		OpenIAB.mapSku(gems1000ProductId, OpenIAB_Android.STORE_GOOGLE, gems1000ProductId);

		OpenIAB.mapSku(removeAdsProductId, OpenIAB_iOS.STORE, removeAdsProductId);
		OpenIAB.mapSku(removeAdsProductId, OpenIAB_Android.STORE_GOOGLE, removeAdsProductId);
		
		OpenIAB.mapSku(coinDoublerProductId, OpenIAB_Android.STORE_GOOGLE, coinDoublerProductId);
		OpenIAB.mapSku(coinDoublerProductId, OpenIAB_iOS.STORE, coinDoublerProductId);

		// Create options.
		options = new Options();
		
		// Google Play is listed first, ahead of the iOS store.
		options.prefferedStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE , OpenIAB_iOS.STORE };
		
		options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		
		// Add stores keys
		options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, googlePlayStoreKey);
		
		// Pass options and SKU mapping
		OpenIAB.init(options);
	}
	
	/// <summary>
	/// Inventory is queried only after billing is confirmed, and that query is what reapplies owned
	/// products at each start.
	/// </summary>
	private void OnBillingSupportedEvent() {
		OpenIAB.queryInventory();
	}

	private void OnBillingNotSupportedEvent(string error) {
	}
	
    /// <summary>
    /// Results arrive per item through OnTransactionRestoredEvent, or as a failure through
    /// OnTransactionRestoreFailedEvent.
    /// </summary>
    public void restorePurchases() {
        OpenIAB.restoreTransactions();
    }
    
    void OnTransactionRestoreFailedEvent(string item) {
        NotPurchased();
    }
    
    /// <summary>
    /// Only the two non-consumable products are handled; a restored gem SKU matches neither check
    /// and is ignored.
    /// </summary>
    void OnTransactionRestoredEvent(string item) {
        if (item.Equals(removeAdsProductId)) {
            removeAds();
        }
        
        if (item.Equals(coinDoublerProductId)) {
            coinDoubler();
        }
    }
 
	public static event Action adsRemovedEvent;
	public static event Action coinDoublerPurchasedEvent;
	public static event Action gems100PurchasedEvent;
	public static event Action gems250PurchasedEvent;
	public static event Action gems1000PurchasedEvent;
    public static event Action purchaseFailedEvent;

	/// <summary>
	/// Gem packs are not checked here because they are consumed after being granted, so only the
	/// two non-consumables are looked up.
	/// </summary>
	private void OnQueryInventorySucceededEvent(Inventory json) {
		if (json.HasPurchase(removeAdsProductId)) {
            removeAds();
        }
        
        if (json.HasPurchase(coinDoublerProductId)) {
            coinDoubler();
		}
	}
	
	public void PurchaseRemoveAdds() {
		OpenIAB.purchaseProduct(removeAdsProductId, string.Empty);
	}

	public void PurchaseCoinDoubler() {
		OpenIAB.purchaseProduct(coinDoublerProductId, string.Empty);
	}

	public void PurchaseGems100() {
		OpenIAB.purchaseProduct(gems100ProductId, string.Empty);
	}

	public void PurchaseGems250() {
		OpenIAB.purchaseProduct(gems250ProductId, string.Empty);
	}

	public void PurchaseGems1000() {
		OpenIAB.purchaseProduct(gems1000ProductId, string.Empty);
	}

	private void OnQueryInventoryFailedEvent(string error) {
	}
	

	/// <summary>
	/// Non-consumables are applied but never consumed, so later inventory queries and restores keep
	/// reporting them. Gem packs are consumed right after gems100, gems250 or gems1000 starts,
	/// before their tween callback actually adds the gems.
	/// </summary>
	private void OnPurchaseSucceededEvent(Purchase empty) {
		if (empty.Sku.Equals(removeAdsProductId)) {
            removeAds();
		}
		if (empty.Sku.Equals(coinDoublerProductId)) {
            coinDoubler();
		}
		if (empty.Sku.Equals(gems100ProductId)) {
			gems100();
			OpenIAB.consumeProduct(empty);
		}
		
		if (empty.Sku.Equals(gems250ProductId)) {
			gems250();
			OpenIAB.consumeProduct(empty);
		}
		
		if (empty.Sku.Equals(gems1000ProductId)) {
			gems1000();
			OpenIAB.consumeProduct(empty);
		}
	}

	/// <summary>
	/// The error code and message are dropped; listeners get only the bare purchaseFailedEvent.
	/// </summary>
	private void OnPurchaseFailedEvent(int num, string empty) {
		NotPurchased();
	}
	

	private void OnConsumeSucceededEvent(Purchase success) {
	}
	
	private void OnConsumeFailedEvent(string empty) {
	}

	/// <summary>
	/// The event fires at once, but the balance changes only in the tween's completion, after a 0.3
	/// s delay and a 0.2 s punch. The balance is read from the DiamondScore Text, so that text must
	/// parse as an integer: "40" becomes "140", and 140 is saved under "Diamond" before character
	/// unlocks are rechecked.
	/// </summary>
	private void gems100() {
		if (gems100PurchasedEvent != null) gems100PurchasedEvent();
		GameObject goDiamondScore = GameObject.FindGameObjectWithTag("DiamondScore");
		GameObject.FindGameObjectWithTag("EatDiamondSound").GetComponent<AudioSource>().Play();
		goDiamondScore.transform.GetChild(0).DOPunchScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f, 10, 1f).SetDelay(0.3f).OnComplete(() => {
			goDiamondScore.transform.GetChild(0).transform.localScale = new Vector3(1f, 1f, 1f);
			goDiamondScore.GetComponent<Text>().text = (int.Parse(goDiamondScore.GetComponent<Text>().text) + 100).ToString();
			ExtendedPlayerPrefs.SetInt("Diamond", int.Parse(goDiamondScore.GetComponent<Text>().text));
			SSCharacterUnlock.instance.CheckIfCharactersReadyToUnlock();
			FlurryAnalytics.Instance().LogEvent("Gems100");
		});
	}
	
	/// <summary>
	/// Same flow as gems100 with 250 added: a Text of "40" becomes "290" and 290 is saved.
	/// </summary>
	private void gems250() {
		if (gems250PurchasedEvent != null) gems250PurchasedEvent();
		GameObject goDiamondScore = GameObject.FindGameObjectWithTag("DiamondScore");
		GameObject.FindGameObjectWithTag("EatDiamondSound").GetComponent<AudioSource>().Play();
		goDiamondScore.transform.GetChild(0).DOPunchScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f, 10, 1f).SetDelay(0.3f).OnComplete(() => {
			goDiamondScore.transform.GetChild(0).transform.localScale = new Vector3(1f, 1f, 1f);
			goDiamondScore.GetComponent<Text>().text = (int.Parse(goDiamondScore.GetComponent<Text>().text) + 250).ToString();
			
			ExtendedPlayerPrefs.SetInt("Diamond", int.Parse(goDiamondScore.GetComponent<Text>().text));
			SSCharacterUnlock.instance.CheckIfCharactersReadyToUnlock();
			FlurryAnalytics.Instance().LogEvent("Gems250");
		});
	}

	/// <summary>
	/// Same flow as gems100 with 1000 added: a Text of "40" becomes "1040" and 1040 is saved.
	/// </summary>
	private void gems1000() {
		if (gems1000PurchasedEvent != null) gems1000PurchasedEvent();
		GameObject goDiamondScore = GameObject.FindGameObjectWithTag("DiamondScore");
		GameObject.FindGameObjectWithTag("EatDiamondSound").GetComponent<AudioSource>().Play();
		goDiamondScore.transform.GetChild(0).DOPunchScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f, 10, 1f).SetDelay(0.3f).OnComplete(() => {
			goDiamondScore.transform.GetChild(0).transform.localScale = new Vector3(1f, 1f, 1f);
			goDiamondScore.GetComponent<Text>().text = (int.Parse(goDiamondScore.GetComponent<Text>().text) + 1000).ToString();
			ExtendedPlayerPrefs.SetInt("Diamond", int.Parse(goDiamondScore.GetComponent<Text>().text));
			SSCharacterUnlock.instance.CheckIfCharactersReadyToUnlock();
			FlurryAnalytics.Instance().LogEvent("Gems1000");
		});
	}
	
	/// <summary>
	/// Can run on every inventory query, restore and purchase; it sets CoinDoubler to 1 and unlocks
	/// skin 2 each time. The particle effect and skin refresh run only when an ActionButton exists
	/// and its startPurchase flag is true.
	/// </summary>
	private void coinDoubler() {
		SecurePlayerPrefs.SetInt("CoinDoubler", 1, "PREFS_PASSWORD_PLACEHOLDER");
		SSManager.Instance.UnlockSkin(2);
		if (coinDoublerPurchasedEvent != null) coinDoublerPurchasedEvent();
		GameObject goActionButton = GameObject.FindGameObjectWithTag("ActionButton");
			if(goActionButton != null && goActionButton.GetComponent<SSCustomActionButton>().startPurchase == true) {
				SSManager.Instance.PlayParticleSystem();
				SSManager.Instance.SetSkinInformation(true);
			}
		FlurryAnalytics.Instance().LogEvent("Kiano East");
	}

	/// <summary>
	/// Swaps the menu's Remove Ads button; the same step also unlocks
	/// skin 1.
	/// </summary>
	private void removeAds() {
		// Reached from the inventory query, restore and purchase paths, so it can run several
		// times per session; each run writes AdsFree = 1 again. The particle effect and skin
		// refresh below run only when an ActionButton exists and its startPurchase flag is true.
		MenuManager.instance.ChangeRemoveAdsButton();
		SecurePlayerPrefs.SetInt("AdsFree", 1, "YOUR_PREFS_KEY");
		SSManager.Instance.UnlockSkin(1);
		if (adsRemovedEvent != null) adsRemovedEvent();
		
		GameObject goActionButton = GameObject.FindGameObjectWithTag("ActionButton");
		if(goActionButton != null && goActionButton.GetComponent<SSCustomActionButton>().startPurchase == true) {
			SSManager.Instance.PlayParticleSystem();
			SSManager.Instance.SetSkinInformation(true);
		}		
		FlurryAnalytics.Instance().LogEvent("Joan Plankoway");
	}

    /// <summary>
    /// Shared by failed purchases and failed restores, so listeners cannot tell the two apart.
    /// </summary>
    private void NotPurchased() {
        if (purchaseFailedEvent != null) purchaseFailedEvent();
    }

}
