using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace CompleteProject
{
    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        public static string kProductIDConsumable = "consumable";
        public static string kProductIDNonConsumable = "nonconsumable";
        public static string kProductIDSubscription = "subscription";

        public static string PRODUCT_100_COINS = "coins_pack1";
        public static string PRODUCT_220_COINS = "coins_pack2";
        public static string PRODUCT_500_COINS = "coins_pack3";
        public static string PRODUCT_1500_COINS = "coins_pack4";
        public static string PRODUCT_300_COINS = "specialoffer_pack1";


        public static string PRODUCT_NOADS = "no_ads";
        public static string PRODUCT_UNLOCKALL = "unlock_all";
        public static string PRODUCT_SPECIAL = "special_offer1";
        public static string BOY_SHOP = "boy_shop";

        //price
        public static string price1Txt = "0";
        public static string price2Txt = "0";
        public static string price3Txt = "0";
        public static string price4Txt = "0";
        public static string price5Txt = "0";
        public static string price6Txt = "0";
        public static string price7Txt = "0";
        public static string price8Txt = "0";

        public Text[] PrizeTxts;

        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        private PurchaseCoins purchase;

        private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
        private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

        public bool isIOS;
        public String BundleIdIOS = string.Empty;

        void Awake()
        {
            PrizeTxts[0].text  = price1Txt ;
            PrizeTxts[1].text = price2Txt ;
            PrizeTxts[2].text = price3Txt ;
            PrizeTxts[3].text = price4Txt ;
        }
        void Start()
        {
            purchase = this.gameObject.GetComponent<PurchaseCoins>();
            if (isIOS)
            {
                PRODUCT_NOADS= BundleIdIOS + "."+ PRODUCT_NOADS;                
                PRODUCT_UNLOCKALL= BundleIdIOS + "."+ PRODUCT_UNLOCKALL;
            }

            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        } 

        public void InitializePurchasing()
        {

            if (IsInitialized())
            {
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(PRODUCT_100_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_220_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_500_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_1500_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_300_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_NOADS, ProductType.NonConsumable);
            builder.AddProduct(PRODUCT_UNLOCKALL, ProductType.NonConsumable);
            builder.AddProduct(PRODUCT_SPECIAL, ProductType.NonConsumable);            
            builder.AddProduct(BOY_SHOP, ProductType.NonConsumable);         
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return (m_StoreController != null && m_StoreExtensionProvider != null);
        }


        public void BuyConsumable()
        {
            // Buy the consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDConsumable);
        }

        public void BuyNonConsumable()
        {
            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDNonConsumable);
        }

        public void BuySubscription()
        {
            // Buy the subscription product using its the general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDSubscription);
        }

        public void Buy100Coins()
        {
            BuyProductID(PRODUCT_100_COINS);
        }
        public void Buy220Coins()
        {
            BuyProductID(PRODUCT_220_COINS);
        }
        public void Buy500Coins()
        {
            BuyProductID(PRODUCT_500_COINS);
        }
        public void Buy1500Coins()
        {
            BuyProductID(PRODUCT_1500_COINS);
        }
        public void Buy300Coins()
        {
            BuyProductID(PRODUCT_300_COINS);
        }
     
        public void BuyNoAds()
        {
            BuyProductID(PRODUCT_NOADS);
        }
        public void BuyUnlockAll()
        {
            BuyProductID(PRODUCT_UNLOCKALL);
        }

        public void buySpecialOffer()
        {
            BuyProductID(PRODUCT_SPECIAL);
        }

        public void BuyBoyShop()
        {
            BuyProductID(BOY_SHOP);
        }

        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);
                if(product != null && product.availableToPurchase)
                {
                    Debug.Log("Product Available.");
                }
                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                  
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }


        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        //  
        // --- IStoreListener
        //


        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            

            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");
            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
            var temp1 = controller.products.WithID(PRODUCT_NOADS);
            string tempIsoCode = temp1.metadata.isoCurrencyCode;
            string p1 = controller.products.WithID(PRODUCT_NOADS).metadata.localizedPrice.ToString();
            string p2 = controller.products.WithID(PRODUCT_UNLOCKALL).metadata.localizedPrice.ToString();
            string p5 = controller.products.WithID(PRODUCT_SPECIAL).metadata.localizedPrice.ToString();
            string p9 = controller.products.WithID(BOY_SHOP).metadata.localizedPrice.ToString();

            PrizeTxts[0].text = tempIsoCode + " " + p1;
            PrizeTxts[1].text = tempIsoCode + " " + p2;
            PrizeTxts[2].text = tempIsoCode + " " + p5;
            PrizeTxts[3].text = tempIsoCode + " " + p9;

            price1Txt = PrizeTxts[0].text;
            price2Txt = PrizeTxts[1].text;
            price3Txt = PrizeTxts[2].text;
            price4Txt = PrizeTxts[3].text;
        }


        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            purchase = PurchaseCoins.Instance;
            
            // A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_100_COINS, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseCompleted(0);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_220_COINS, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseCompleted(1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_500_COINS, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseCompleted(2);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1500_COINS, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseCompleted(3);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_300_COINS, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseCompleted(4);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NOADS, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseNonConsumableCompleted(0);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_UNLOCKALL, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseNonConsumableCompleted(1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_SPECIAL, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseNonConsumableCompleted(2);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, BOY_SHOP, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseNonConsumableCompleted(3);
            }
         
            // Or ... a subscription product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... an unknown product has been purchased by this user.
            else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseFailed();
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }


        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
            purchase = PurchaseCoins.Instance;
            purchase.PurchaseFailed();
        }
    }
}
