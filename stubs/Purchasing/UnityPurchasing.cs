// Stands in for the in-app purchase service (UnityEngine.Purchasing): the store itself. No money
// moves: every purchase is answered unpaid, unless a test has approved the next one.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        internal static bool approveNext;

        /// <summary>
        /// Hands the listener a store holding the builder's products, or a failure when there are
        /// none. The answer comes at once.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.definitions.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            List<Product> products = builder.definitions.ConvertAll(d => new Product(d, true));
            Store store = new Store(listener, new ProductCollection(products), products);
            listener.OnInitialized(store, store);
        }

        /// <summary>
        /// Only a test calls this; no start, setting or example approves. The next purchase is
        /// paid, runs ProcessPurchase with its product, and uses the approval up.
        /// </summary>
        public static void ApproveNextPurchase()
        {
            approveNext = true;
        }

        /// <summary>
        /// For tests: drops a pending approval.
        /// </summary>
        public static void Reset()
        {
            approveNext = false;
        }
    }

    /// <summary>
    /// The initialized store: controller and extensions for one listener.
    /// </summary>
    internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        readonly ProductCollection collection;
        readonly List<Product> all;

        internal Store(IStoreListener listener, ProductCollection collection, List<Product> all)
        {
            this.listener = listener;
            this.collection = collection;
            this.all = all;
        }

        public ProductCollection products
        {
            get { return collection; }
        }

        /// <summary>
        /// Fails unpaid (PaymentDeclined) unless approved; a product this store does not sell fails
        /// as unavailable.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            if (product == null || !all.Contains(product) || !product.availableToPurchase)
            {
                Recorded.Add("purchase", "unavailable " + (product == null ? "(none)" : product.definition.id));
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }

            if (!UnityPurchasing.approveNext)
            {
                Recorded.Add("purchase", "failed " + product.definition.id);
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }

            UnityPurchasing.approveNext = false;
            Recorded.Add("purchase", "bought " + product.definition.id);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>()
        {
            return this is T extension ? extension : default(T);
        }

        /// <summary>
        /// The game sells consumables only, which a restore does not deliver again: it answers
        /// true with nothing to deliver.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            Recorded.Add("purchase", "restored 0");
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
