// Prime31 Google IAB billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase) and its device side GoogleIABDevice.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GoogleIAB
    {
        public static void purchaseProduct(string sku)
        {
            if (GoogleIABDevice.Buy(sku))
                GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
            else
                GoogleIABManager.PurchaseFailed("Unpaid: " + sku);
        }

        public static void queryInventory(string[] skus)
        {
            List<GooglePurchase> owned = new List<GooglePurchase>();
            foreach (string sku in skus)
            {
                if (GoogleIABDevice.owned.Contains(sku))
                    owned.Add(new GooglePurchase { productId = sku });
            }
            Console.WriteLine("GoogleIAB: inventory " + owned.Count + " owned");
            GoogleIABManager.InventoryQueried(owned);
        }

        /// <summary>
        /// Unlike the Prime31 plugin, which reports the outcome of a consume through
        /// GoogleIABManager events, this stub raises no event on success or failure.
        /// </summary>
        public static void consumeProduct(string sku)
        {
            GoogleIABDevice.Consume(sku);
        }
    }

    public class GooglePurchase
    {
        public string productId;
    }

    public static class GoogleIABManager
    {
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        public static event Action<List<GooglePurchase>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;

        static GoogleIABManager()
        {
            Engine.OnReset += () =>
            {
                purchaseSucceededEvent = null;
                purchaseFailedEvent = null;
                queryInventorySucceededEvent = null;
                queryInventoryFailedEvent = null;
            };
        }

        internal static void PurchaseSucceeded(GooglePurchase purchase)
        {
            if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
        }

        internal static void PurchaseFailed(string error)
        {
            if (purchaseFailedEvent != null) purchaseFailedEvent(error);
        }

        internal static void InventoryQueried(List<GooglePurchase> owned)
        {
            if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(owned);
        }
    }

    // The store account on the device, shared by both billing plugins: nothing is paid unless a test marks it.
    public static class GoogleIABDevice
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        internal static readonly HashSet<string> owned = new HashSet<string>();

        static GoogleIABDevice()
        {
            Engine.OnReset += () => { paid.Clear(); owned.Clear(); };
        }

        public static void MarkPaid(string sku)
        {
            paid.Add(sku);
        }

        internal static bool Buy(string sku)
        {
            bool ok = paid.Contains(sku);
            Console.WriteLine("Billing: purchase " + sku + (ok ? " succeeded" : " failed (unpaid)"));
            if (ok)
                owned.Add(sku);
            return ok;
        }

        internal static bool Consume(string sku)
        {
            bool ok = owned.Remove(sku);
            Console.WriteLine("Billing: consume " + sku + (ok ? " succeeded" : " failed (not owned)"));
            return ok;
        }
    }
}
