/*
 * Turns the billing plugin's event-based purchase and inventory calls into single-use callbacks.
 * Each call subscribes a success handler and a failure handler to GoogleIABManager events, then
 * starts the store request. Whichever reply comes first unsubscribes both handlers before anything
 * is reported. Product ids come from IAPAndroidProductIdDict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;

namespace QUADETRA.POAIAP
{
    /// <summary>
    /// Purchases and restores through Google billing; a purchase succeeds only when the store
    /// reports it.
    /// </summary>
    public class IAP
    {
        public static void Purchase(IAPProductEnum product, Action<bool> onFinished)
        {
            string productId = IAPAndroidProductIdDict.ProductEnumToProductId[product];
            // Both handlers are declared as null first so each lambda can name the other when it
            // unsubscribes.
            Action<GooglePurchase> succeeded = null;
            Action<string> failed = null;
            Action<bool> finish = success =>
            {
                GoogleIABManager.purchaseSucceededEvent -= succeeded;
                GoogleIABManager.purchaseFailedEvent -= failed;
                if (onFinished != null)
                    onFinished(success);
            };
            // A success event for a different product id counts as a failure. It still ends this
            // purchase and removes both handlers.
            succeeded = purchase => finish(purchase.productId == productId);
            failed = error => finish(false);
            GoogleIABManager.purchaseSucceededEvent += succeeded;
            GoogleIABManager.purchaseFailedEvent += failed;
            // Both handlers are attached before the request starts, so a reply cannot arrive while
            // nothing is listening.
            GoogleIAB.purchaseProduct(productId);
        }

        // Calls back once per product id the store says is owned.
        public static void RestoreIAP(Action<string> onProductRestored)
        {
            Action<List<GooglePurchase>> succeeded = null;
            Action<string> failed = null;
            succeeded = purchases =>
            {
                GoogleIABManager.queryInventorySucceededEvent -= succeeded;
                GoogleIABManager.queryInventoryFailedEvent -= failed;
                // The callback is called with no null check, so onProductRestored must be
                // non-null. A failed query reports nothing.
                foreach (var purchase in purchases)
                    onProductRestored(purchase.productId);
            };
            failed = error =>
            {
                GoogleIABManager.queryInventorySucceededEvent -= succeeded;
                GoogleIABManager.queryInventoryFailedEvent -= failed;
            };
            GoogleIABManager.queryInventorySucceededEvent += succeeded;
            GoogleIABManager.queryInventoryFailedEvent += failed;
            // Queries every known product id in one request.
            GoogleIAB.queryInventory(IAPAndroidProductIdDict.ProductEnumToProductId.Values.ToArray());
        }
    }
}
