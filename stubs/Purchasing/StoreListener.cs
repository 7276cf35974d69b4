// Stands in for the in-app purchase service (UnityEngine.Purchasing): the listener and controller
// interfaces and the result and reason enums that IAPManager names.
using System;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// What the store calls back: initialized or not, and each purchase paid or failed.
    /// </summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    /// <summary>
    /// The initialized store: its products, and the start of a purchase.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    /// <summary>
    /// Gives the store-specific extensions; a store that lacks one gives null.
    /// </summary>
    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    /// <summary>
    /// Apple's restore of earlier purchases; the callback tells whether the restore ran.
    /// </summary>
    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public enum ProductType
    {
        Consumable
    }

    /// <summary>
    /// Complete: the product is delivered and consumed; Pending: the game will confirm it later.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable
    }
}
