// Stand-in for Unity IAP (UnityEngine.Purchasing): the store lists the configured products but answers every
// purchase unpaid (OnPurchaseFailed, PaymentDeclined). Only a test's own call to
// UnityPurchasing.CompletePurchaseForTest makes a purchase succeed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule module = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return module;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static IStoreListener listener;
        static Store store;

        public static void Initialize(IStoreListener storeListener, ConfigurationBuilder builder)
        {
            listener = storeListener;
            store = new Store(builder.products.Select(d => new Product(d)).ToArray());
            Debug.Log("UnityPurchasing: store ready with " + store.products.all.Length + " products (purchases stay unpaid)");
            listener.OnInitialized(store, store);
        }

        // TEST ONLY (not Unity API, never called by the game): the store reports the product as paid,
        // through the listener's ProcessPurchase.
        public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
        {
            IStoreListener target = Listener();
            if (target == null)
            {
                throw new InvalidOperationException("No IStoreListener to complete a purchase for.");
            }
            Product product = store == null ? null : store.products.WithID(productId);
            if (product == null)
            {
                product = new Product(new ProductDefinition(productId, ProductType.NonConsumable));
            }
            return target.ProcessPurchase(new PurchaseEventArgs(product));
        }

        // Not Unity API: forgets the listener and the store.
        public static void ResetForTest()
        {
            listener = null;
            store = null;
        }

        // The listener given to Initialize, or, once that one is destroyed, a live component that listens.
        static IStoreListener Listener()
        {
            bool destroyed = listener is UnityEngine.Object unityObject && unityObject == null;
            if (listener != null && !destroyed)
            {
                return listener;
            }
            return UnityEngine.Object.LiveComponents<IStoreListener>().FirstOrDefault();
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public ProductCollection products { get; private set; }

            public Store(Product[] all)
            {
                products = new ProductCollection(all);
            }

            public void InitiatePurchase(Product product)
            {
                Debug.Log("UnityPurchasing: '" + product.definition.id + "' not paid");
                IStoreListener target = Listener();
                if (target != null)
                {
                    target.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            // Nothing was ever paid, so there is nothing to restore.
            public void RestoreTransactions(Action<bool> callback)
            {
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}
