// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: it keeps the products it was given, with the
// prices the host gives the store, and answers every purchase unpaid. Only a test's own call can make it take payment.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId => id;
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata { public string localizedPriceString { get; internal set; } }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        internal Product(string id, ProductType type = ProductType.Consumable)
        {
            definition = new ProductDefinition { id = id, type = type };
            metadata = new ProductMetadata { localizedPriceString = StandardPurchasingModule.prices.TryGetValue(id, out string p) ? p : "" };
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        /// <summary>Stand-in only: the price string the store shows for each product id.</summary>
        public static Dictionary<string, string> prices = new Dictionary<string, string>();
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new Product(id, type)); return this; }
    }

    public static class UnityPurchasing
    {
        /// <summary>Stand-in only: the store the last Initialize opened, for the host's purchase requests.</summary>
        public static IStoreController store { get; private set; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var s = new Store(listener);
            s.products.all.AddRange(builder.products);
            store = s;
            // OnInitialized runs inside Initialize, before it returns; Unity IAP calls it later,
            // once the store has answered.
            listener.OnInitialized(s, s);
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>Set only by a test's own call: the store then takes payment.</summary>
        internal static bool takesPayment;
        readonly IStoreListener listener;
        public ProductCollection products { get; } = new ProductCollection();
        public Store(IStoreListener listener) { this.listener = listener; }

        public void InitiatePurchase(string productId)
        {
            Product p = products.WithID(productId);
            if (p == null) listener.OnPurchaseFailed(new Product(productId), PurchaseFailureReason.ProductUnavailable);
            else if (takesPayment) listener.ProcessPurchase(new PurchaseEventArgs(p));
            else listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
        /// <summary>
        /// The callback gets false at once; the real Apple extension calls it only after the store
        /// replies.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) => callback(false);
    }
}
