// Stand-in for the Unity IAP store SDK (UnityEngine.Purchasing), not its code: no store is reached.
// It holds the products the builder was given and answers every purchase unpaid
// (OnPurchaseFailed), unless a test's own call to UnityPurchasing.PayNextPurchase() makes it pay
// for the next one. A restore restores nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IStoreConfiguration { }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public sealed class ProductDefinition
    {
        internal ProductDefinition(string id) => this.id = id;
        public string id { get; }
        /// <summary>
        /// The same as id in this stub; in Unity IAP a store-specific ID can differ from the
        /// product ID.
        /// </summary>
        public string storeSpecificId => id;
    }

    public sealed class Product
    {
        internal Product(string id) => definition = new ProductDefinition(id);
        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true in this stub; in Unity IAP it depends on what the store reported for the
        /// product.
        /// </summary>
        public bool availableToPurchase => true;
    }

    public sealed class ProductCollection
    {
        internal readonly List<Product> all;
        internal ProductCollection(IEnumerable<string> ids) => all = ids.Select(id => new Product(id)).ToList();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public sealed class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) => purchasedProduct = product;
        public Product purchasedProduct { get; }
    }

    public sealed class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public sealed class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<string> ids = new List<string>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public T Configure<T>() where T : IStoreConfiguration => (T)(object)this;
        /// <summary>
        /// The key is ignored here; only a log line is written.
        /// </summary>
        public void SetPublicKey(string key) => Debug.Log("Store: public key set");

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped in this stub, so every product is treated alike.
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        internal static bool payNext;

        // For a test's own call only: the stand-in pays for the next purchase.
        public static void PayNextPurchase() => payNext = true;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("Store: " + builder.ids.Count + " products");
            var store = new Store(listener, new ProductCollection(builder.ids));
            listener.OnInitialized(store, store);
        }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }
            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
            /// <summary>
            /// The callback always receives true, reporting success, although no purchase is
            /// processed.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(true);

            public void InitiatePurchase(Product product)
            {
                if (!payNext)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                payNext = false;
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
