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
        /// Ids of the non-consumables bought, which a restore delivers again.
        /// </summary>
        internal static readonly HashSet<string> owned = new HashSet<string>();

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
        /// For tests: drops a pending approval and the non-consumables bought.
        /// </summary>
        public static void Reset()
        {
            approveNext = false;
            owned.Clear();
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
            if (product.definition.type == ProductType.NonConsumable)
            {
                UnityPurchasing.owned.Add(product.definition.id);
            }
            Recorded.Add("purchase", "bought " + product.definition.id);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>()
        {
            return this is T extension ? extension : default(T);
        }

        /// <summary>
        /// Delivers again each non-consumable bought, then answers true.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            int count = 0;
            foreach (Product product in all)
            {
                if (UnityPurchasing.owned.Contains(product.definition.id))
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                    count++;
                }
            }
            Recorded.Add("purchase", "restored " + count);
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
