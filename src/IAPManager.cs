/*
 * Sells in-app products through Unity IAP and applies their rewards to UserData. Start calls
 * InitializePurchasing, which registers nine consumable products and passes this object to
 * UnityPurchasing.Initialize. The store later calls OnInitialized, which stores the controller and
 * extension provider in static fields that every other method checks through IsInitialized.
 * BuyProductID starts a purchase, and the store answers through ProcessPurchase, which grants
 * coins, items or ad removal by matching the product id. Because the references are static, they
 * outlive this component and are shared by every IAPManager instance.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Public product ids that callers pass to BuyProductID and that ProcessPurchase compares
    /// ordinally, so spelling and case must match exactly.
    /// </summary>
    public static string kProductIDConsumable_remove_ad = "remove_ad";
    public static string kProductIDConsumable_package1 = "package_01";
    public static string kProductIDConsumable_package2 = "package_02";
    public static string kProductIDConsumable_package3 = "package_03";
    public static string kProductIDConsumable_coin1 = "coin_01";
    public static string kProductIDConsumable_coin2 = "coin_02";
    public static string kProductIDConsumable_coin3 = "coin_03";
    public static string kProductIDConsumable_coin4 = "coin_04";
    public static string kProductIDConsumable_coin5 = "coin_05";

    /// <summary>
    /// Store-specific ids mapped to Google Play in InitializePurchasing; each holds the same text
    /// as its matching public id.
    /// </summary>
    private static string kProductNameConsumable_remove_ad = "remove_ad";
    private static string kProductNameConsumable_package1 = "package_01";
    private static string kProductNameConsumable_package2 = "package_02";
    private static string kProductNameConsumable_package3 = "package_03";

    private static string kProductNameConsumable_coin_10_b0 = "coin_01";
    private static string kProductNameConsumable_coin_20_b5 = "coin_02";
    private static string kProductNameConsumable_coin_30_b7 = "coin_03";
    private static string kProductNameConsumable_coin_50_b9 = "coin_04";
    private static string kProductNameConsumable_coin_70_b12 = "coin_05";

    /// <summary>
    /// Both stay null until OnInitialized runs, and being static they remain set across scene
    /// changes.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    void Start()
    {
        // Only the controller is tested here; InitializePurchasing checks both references again
        // before building anything.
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

        // Each AddProduct call registers the public id as the product id and maps it to a Google
        // Play id; every product, including ad removal, is registered as Consumable.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(kProductIDConsumable_coin1, ProductType.Consumable,
            new IDs()
            {
                { kProductNameConsumable_coin_10_b0, GooglePlay.Name }
            });
        builder.AddProduct(kProductIDConsumable_coin2, ProductType.Consumable,
            new IDs()
            {
                { kProductNameConsumable_coin_20_b5, GooglePlay.Name }
            });
        builder.AddProduct(kProductIDConsumable_coin3, ProductType.Consumable,
           new IDs()
           {
                { kProductNameConsumable_coin_30_b7, GooglePlay.Name }
           });
        builder.AddProduct(kProductIDConsumable_coin4, ProductType.Consumable,
           new IDs()
           {
                { kProductNameConsumable_coin_50_b9, GooglePlay.Name }
           });
        builder.AddProduct(kProductIDConsumable_coin5, ProductType.Consumable,
           new IDs()
           {
                { kProductNameConsumable_coin_70_b12, GooglePlay.Name }
           });

        builder.AddProduct(kProductIDConsumable_remove_ad, ProductType.Consumable,
            new IDs()
            {
                { kProductNameConsumable_remove_ad, GooglePlay.Name }
            });

        builder.AddProduct(kProductIDConsumable_package1, ProductType.Consumable,
           new IDs()
           {
                { kProductNameConsumable_package1, GooglePlay.Name }
           });
        builder.AddProduct(kProductIDConsumable_package2, ProductType.Consumable,
           new IDs()
           {
                { kProductNameConsumable_package2, GooglePlay.Name }
           });
        builder.AddProduct(kProductIDConsumable_package3, ProductType.Consumable,
           new IDs()
           {
                { kProductNameConsumable_package3, GooglePlay.Name }
           });

        // Initialization is asynchronous: the result arrives later through OnInitialized or
        // OnInitializeFailed, and until then BuyProductID and RestorePurchases do nothing.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID returns null for an id that was never registered, so an unknown id and an
            // unavailable product both end without starting a purchase.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
            }
        }
        else
        {
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            return;
        }

        // Restoring is only attempted on iOS and macOS players through the Apple extension; the
        // callback ignores its result and other platforms do nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => 
            { 
            });
        }
        else
        {

        }
    }

    // --- IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        // Setting both references makes IsInitialized true, which unlocks BuyProductID and
        // RestorePurchases.
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ids are tested in a fixed order and the first match grants its reward; an id matching
        // none grants nothing.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_remove_ad, StringComparison.Ordinal))
        {
            AdsManager.instance.RemoveAd();
            UserData.BuyRemoveAdProduct();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_package1, StringComparison.Ordinal))
        {
            // Bundles add to several UserData counters; package_02, for example, adds 50 coins, 5
            // shields, 3 sherlock and 1 godHand.
            UserData.coin += 30;
            UserData.shield += 3;
            UserData.sherlock += 2;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_package2, StringComparison.Ordinal))
        {
            UserData.coin += 50;
            UserData.shield += 5;
            UserData.sherlock += 3;
            UserData.godHand += 1;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_package3, StringComparison.Ordinal))
        {
            UserData.coin += 100;
            UserData.shield += 5;
            UserData.sherlock += 5;
            UserData.godHand += 3;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_coin1, StringComparison.Ordinal))
        {
            // Coin products add fixed amounts: coin_01 to coin_05 add 10, 25, 37, 59 and 82 coins.
            UserData.coin += 10;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_coin2, StringComparison.Ordinal))
        {
            UserData.coin += 25;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_coin3, StringComparison.Ordinal))
        {
            UserData.coin += 37;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_coin4, StringComparison.Ordinal))
        {
            UserData.coin += 59;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_coin5, StringComparison.Ordinal))
        {
            UserData.coin += 82;
        }
        else
        {
        }

        // Complete is returned for every product, unmatched ids included, which tells the store
        // the transaction is finished.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }
}
