// OnePF OpenIAB billing plugin (OpenIAB, OpenIABEventManager, Options, Inventory, Purchase); it shares the owned set of Prime31.GoogleIABDevice.
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;

namespace OnePF
{
    public class OpenIAB
    {
        /// <summary>
        /// This stub's body is empty, so mapping an SKU to a store-specific SKU has no effect,
        /// unlike OpenIAB, which records the mapping.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku)
        {
        }

        /// <summary>
        /// The options are ignored here, and billing is always reported as supported; OpenIAB, by
        /// contrast, connects to a store and can raise billingNotSupportedEvent.
        /// </summary>
        public static void init(Options options)
        {
            Console.WriteLine("OpenIAB: billing supported");
            OpenIABEventManager.BillingSupported();
        }

        public static void queryInventory()
        {
            // The inventory query always succeeds in this stub, and the inventory holds only SKUs
            // that GoogleIABDevice owns.
            OpenIABEventManager.InventoryQueried(new Inventory(GoogleIABDevice.owned));
        }

        public static void restoreTransactions()
        {
            foreach (string sku in GoogleIABDevice.owned.ToList())
                OpenIABEventManager.TransactionRestored(sku);
        }

        /// <summary>
        /// The developer payload is ignored here, and the returned Purchase carries only its SKU.
        /// </summary>
        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (GoogleIABDevice.Buy(sku))
                OpenIABEventManager.PurchaseSucceeded(new Purchase { Sku = sku });
            else
                OpenIABEventManager.PurchaseFailed(1, "Unpaid: " + sku);
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (GoogleIABDevice.Consume(purchase.Sku))
                OpenIABEventManager.ConsumeSucceeded(purchase);
            else
                OpenIABEventManager.ConsumeFailed("Not owned: " + purchase.Sku);
        }
    }

    public class OpenIABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
        public static event Action<string> transactionRestoredEvent;
        public static event Action<string> restoreFailedEvent;

        static OpenIABEventManager()
        {
            Engine.OnReset += () =>
            {
                billingSupportedEvent = null;
                billingNotSupportedEvent = null;
                queryInventorySucceededEvent = null;
                queryInventoryFailedEvent = null;
                purchaseSucceededEvent = null;
                purchaseFailedEvent = null;
                consumePurchaseSucceededEvent = null;
                consumePurchaseFailedEvent = null;
                transactionRestoredEvent = null;
                restoreFailedEvent = null;
            };
        }

        internal static void BillingSupported()
        {
            if (billingSupportedEvent != null) billingSupportedEvent();
        }

        internal static void InventoryQueried(Inventory inventory)
        {
            if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inventory);
        }

        internal static void PurchaseSucceeded(Purchase purchase)
        {
            if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
        }

        internal static void PurchaseFailed(int code, string error)
        {
            if (purchaseFailedEvent != null) purchaseFailedEvent(code, error);
        }

        internal static void ConsumeSucceeded(Purchase purchase)
        {
            if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
        }

        internal static void ConsumeFailed(string error)
        {
            if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
        }

        internal static void TransactionRestored(string sku)
        {
            if (transactionRestoredEvent != null) transactionRestoredEvent(sku);
        }
    }

    public class OpenIAB_iOS
    {
        public const string STORE = "appstore";
    }

    public class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class Options
    {
        public string[] prefferedStoreNames;
        public OptionsVerifyMode verifyMode;
        public SearchStrategy storeSearchStrategy;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
    }

    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING,
    }

    public enum SearchStrategy
    {
        INSTALLER_THEN_BEST_FIT,
    }

    public class Inventory
    {
        readonly HashSet<string> skus;

        internal Inventory(IEnumerable<string> owned)
        {
            skus = new HashSet<string>(owned);
        }

        public bool HasPurchase(string sku)
        {
            return skus.Contains(sku);
        }
    }

    public class Purchase
    {
        public string Sku { get; set; }
    }
}
