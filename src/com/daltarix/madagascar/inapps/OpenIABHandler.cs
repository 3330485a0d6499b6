/*
 * Handles in-app purchases of banana and gem packs through OpenIAB and credits them to the saved
 * balances. Awake claims the static runtime slot, initialises OpenIAB and builds the SKU table.
 * When the billing-supported event arrives, the inventory is queried once game data has loaded.
 * Restored purchases and new purchases both go through CheckPurchases, which adds the pack amount,
 * saves it and consumes the purchase. buyBanan and buyJewel start a purchase by pack index, from 0
 * to 3.
 */
using UnityEngine;
using OnePF;
using System.Collections;
using System.Collections.Generic;
using com.daltarix.madagascar.flurry;
namespace com.daltarix.madagascar.inapps
{
    public class OpenIABHandler : MonoBehaviour
    {
        public static OpenIABHandler runtime;

        protected string m_publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        private static string _prefixBananasSku;
        private static string _prefixGemsSku;

        /// <summary>
        /// Slots 0 to 3 hold the banana SKUs and slots 4 to 7 the gem SKUs, matching the indexes
        /// used in purchasesInfo.
        /// </summary>
        private static string[] SKUS = new string[4 + 4];

        void OnEnable()
        {
            OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        }
        void OnDisable()
        {
            OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        }
        void Awake()
        {
            // A second handler removes only its own component and leaves runtime pointing at the
            // first one.
            if (runtime != null)
            {
                Debug.LogError("second OpenIABHandler Object");
                Destroy(this);
                return;
            }

            runtime = this;

            Options options = new Options();
            options.checkInventoryTimeoutMs = 20000;
            options.discoveryTimeoutMs = 10000;
            // Automatic inventory checking is off; the inventory is queried explicitly after
            // billing support is reported.
            options.checkInventory = false;
            options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;
            options.availableStoreNames = new[] { OpenIAB_Android.STORE_AMAZON, OpenIAB_Android.STORE_GOOGLE,  OpenIAB_iOS.STORE };
            options.prefferedStoreNames = new[] { OpenIAB_Android.STORE_AMAZON, OpenIAB_Android.STORE_GOOGLE, OpenIAB_iOS.STORE };
            // A public key is supplied only for the Google store.
            options.storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, m_publicKey } };
            options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
            OpenIAB.init(options);

            initSKUS();
        }

        private void initSKUS()
        {
            bool isS3andAndroid = true;
            bool isIOS = false;
            // isS3andAndroid ends up equal to isAmazon, so Amazon installs take the price-based
            // naming branch below.
            bool isAmazon = AmazonChecker.isAmazon();

            if (isAmazon)
            {                                                 
                isS3andAndroid = true;                      
            }                                               
            else                                            
            {                                               
                isS3andAndroid = false;                     
            }   

            if(isIOS)
            {
                // The iOS scheme names SKUs by pack amount and maps each SKU to the same name in
                // the iOS store.
                _prefixBananasSku = GlobalConstants.BundleName + ".bananas";
                _prefixGemsSku = GlobalConstants.BundleName + ".pearls";

                for( int i = 0 ; i < purchasesInfo.bananasPrices.Length ; ++i)
                {                    
                    SKUS[i] = _prefixBananasSku + purchasesInfo.bananasValues[i].ToString();
                    OpenIAB.mapSku(SKUS[i], OpenIAB_iOS.STORE, SKUS[i]);
                }
                
                for( int i = 0 ; i < purchasesInfo.gemsPrices.Length ; ++i)
                {
                    SKUS[i + 4] = _prefixGemsSku +  purchasesInfo.gemsValues[i].ToString();
                    OpenIAB.mapSku(SKUS[i + 4], OpenIAB_iOS.STORE, SKUS[i + 4]);
                } 
            }
            else if (isS3andAndroid)
            {                    
                // Amazon SKUs end in the price without its dot, so a banana price of 19.99 gives
                // BundleName.banan1999 and a gem price of 0.99 gives BundleName.jewel099.
                _prefixBananasSku = GlobalConstants.BundleName + ".banan";
                _prefixGemsSku = GlobalConstants.BundleName + ".jewel";

                for( int i = 0 ; i < purchasesInfo.bananasPrices.Length ; ++i)
				{                    
					SKUS[i] = _prefixBananasSku + ParsingPriceInString(purchasesInfo.bananasPrices[i]);
				}
				
				for( int i = 0 ; i < purchasesInfo.gemsPrices.Length ; ++i)
				{
					SKUS[i + 4] = _prefixGemsSku +  ParsingPriceInString(purchasesInfo.gemsPrices[i]);
				}
            }
            else
            {                    
                // Other stores name SKUs by pack amount, for example BundleName.bananas5500 or
                // BundleName.pearls22.
                _prefixBananasSku = GlobalConstants.BundleName + ".bananas";
                _prefixGemsSku =  GlobalConstants.BundleName + ".pearls";

                for( int i = 0 ; i < purchasesInfo.bananasPrices.Length ; ++i)
                {                    
                    SKUS[i] = _prefixBananasSku + purchasesInfo.bananasValues[i].ToString();
                }
                
                for( int i = 0 ; i < purchasesInfo.gemsPrices.Length ; ++i)
                {
                    SKUS[i + 4] =  _prefixGemsSku +  purchasesInfo.gemsValues[i].ToString();
                }
            }
        }

        void billingSupportedEvent()
        {
           

            Debug.Log(SKUS);


            StartCoroutine(queryInventoryWhenLoaded());
        }

        // Restored purchases add to the saved balance, so the query waits until the game's data is loaded.
        IEnumerator queryInventoryWhenLoaded()
        {
            while (GlobalDataKeeper.runtime.levels == null) yield return null;
            // GlobalDataKeeper.runtime must already exist while this waits, because only its
            // levels field is checked.
            OpenIAB.queryInventory(SKUS);
        }

        void queryInventorySucceededEvent(Inventory inventory)
        {
            List<Purchase> purchases = inventory.GetAllPurchases();
            // Every purchase still present in the inventory is credited and consumed the same way
            // as a new purchase.
            if (purchases.Count != 0)
            {
                CheckPurchases(purchases);
            }
        }

        void purchaseSucceededEvent(Purchase purchase)
        {
            CheckPurchase(purchase);
        }

        private void CheckPurchase(Purchase purchase)
        {
            // A single purchase is wrapped in a one-item list so that both paths share the same
            // crediting code.
            List<Purchase> purchases = new List<Purchase>(1);
            purchases.Add(purchase);
            CheckPurchases(purchases);
        }

        private void CheckPurchases(List<Purchase> purchases)
        {
			foreach (Purchase purchase in purchases) 
			{
                // Index i checks banana SKU i and gem SKU i+4 together. A SKU that matches neither
                // is left uncredited and unconsumed.
                for (int i = 0; i < purchasesInfo.bananasValues.Length ; ++i)
                {

                    string sku1 = SKUS[i];
                    string sku2 = SKUS[i + 4];

                    if(purchase.Sku == sku1)
                    {
                        FlurryHandler.Instance.BuyCurrency("bananas",i);
                        // The new balance is written to PlayerPrefs and saved before
                        // consumeProduct is called.
                        GlobalDataKeeper.runtime.bananas += purchasesInfo.bananasValues[i];
                        PlayerPrefs.SetInt("bananas",GlobalDataKeeper.runtime.bananas);
                        PlayerPrefs.Save();
                        OpenIAB.consumeProduct(purchase);
                        break;
                    }
                    else if (purchase.Sku == sku2)
                    {
                        FlurryHandler.Instance.BuyCurrency("gems",i);
                        GlobalDataKeeper.runtime.gems += purchasesInfo.gemsValues [i];
                        PlayerPrefs.SetInt("gems",GlobalDataKeeper.runtime.gems);
                        PlayerPrefs.Save();
                        OpenIAB.consumeProduct(purchase);
                        break;
                    }
                }

                
			}
        }

        public static void buyJewel(int index)
        {
            // index is the gem pack from 0 to 3, and its SKU is read from slot index+4.
            OpenIAB.purchaseProduct(SKUS[index + 4] , string.Empty);
        }

        public static void buyBanan(int index)
        {
            OpenIAB.purchaseProduct(SKUS[index] , string.Empty);
        }

        /// <summary>
        /// Removes the first dot from the invariant-culture price text, so 4.99 gives 499, while a
        /// price with no dot returns an empty string.
        /// </summary>
        private static string ParsingPriceInString(float price)
        {
            string priceInString =  price.ToString(System.Globalization.CultureInfo.InvariantCulture);
            for(int i = 0 ; i < priceInString.Length; ++i)
            {
                char ch = priceInString[i];
                if(ch == '.')
                {
                  return priceInString.Remove(i,1);
                }
            }
            
            return string.Empty;
        }
    }
}
