// Stand-in for the OpenIAB (OnePF) in-app billing plugin. Billing answers unpaid: init raises
// billingSupportedEvent on a later frame, purchaseProduct records and logs the request (OpenIAB.requests) and never
// credits, queryInventory answers with the purchases completed but not yet consumed, and consumeProduct removes
// them. Owned purchases are held in memory only. Only a test may complete a purchase, with
// OpenIAB.completePurchaseForTest, visible to the tests alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }
    public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public int checkInventoryTimeoutMs;
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] availableStoreNames;
        public string[] prefferedStoreNames;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
        public SearchStrategy storeSearchStrategy;
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
        public const string STORE_AMAZON = "com.amazon.apps";
    }

    public static class OpenIAB_iOS
    {
        public const string STORE = "appstore";
    }

    public class Purchase
    {
        internal Purchase(string sku) { Sku = sku; }
        public string Sku { get; private set; }
    }

    public class Inventory
    {
        readonly List<Purchase> purchases;
        internal Inventory(List<Purchase> purchases) { this.purchases = purchases; }
        public List<Purchase> GetAllPurchases() { return new List<Purchase>(purchases); }
    }

    /// <summary>The plugin's hidden object: its static events carry the store's answers.</summary>
    public class OpenIABEventManager : MonoBehaviour
    {
        public static event Action billingSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<Purchase> purchaseSucceededEvent;

        static OpenIABEventManager instance;

        /// <summary>Runs the answer on a later frame, as the store's replies arrive.</summary>
        internal static void later(Action a)
        {
            if (instance == null)
            {
                var go = new GameObject("OpenIABEventManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<OpenIABEventManager>();
            }
            instance.StartCoroutine(next(a));
        }

        static IEnumerator next(Action a) { yield return null; a(); }

        internal static void billingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
        internal static void inventory(Inventory i) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(i); }
        internal static void purchased(Purchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
    }

    public static class OpenIAB
    {
        /// <summary>The SKUs the game asked to buy, in order; none of them is paid.</summary>
        public static readonly List<string> requests = new List<string>();

        /// <summary>The purchases completed and not consumed, as the store keeps them.</summary>
        public static readonly List<string> owned = new List<string>();

        public static void init(Options options) { OpenIABEventManager.later(OpenIABEventManager.billingSupported); }

        public static void mapSku(string sku, string storeName, string storeSku) { }

        public static void queryInventory(string[] inAppSkus)
        {
            OpenIABEventManager.later(() => OpenIABEventManager.inventory(new Inventory(owned.Select(s => new Purchase(s)).ToList())));
        }

        public static void purchaseProduct(string sku, string developerPayload = "")
        {
            requests.Add(sku);
            Debug.Log("OpenIAB.purchaseProduct " + sku + ": unpaid");
        }

        public static void consumeProduct(Purchase purchase) { owned.Remove(purchase.Sku); }

        /// <summary>
        /// For tests only: the store completes a purchase of the SKU at once (it stays owned until consumed) and
        /// raises purchaseSucceededEvent.
        /// </summary>
        internal static void completePurchaseForTest(string sku)
        {
            owned.Add(sku);
            OpenIABEventManager.purchased(new Purchase(sku));
        }
    }
}
