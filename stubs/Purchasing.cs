// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that can't be had here.
// It answers unpaid: a purchase fails unless a test's own call has switched it to paid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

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

    public interface IExtensionProvider { T GetExtension<T>() where T : class; }
    public interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }
    public interface IGooglePlayConfiguration { void SetPublicKey(string key); }
    public interface IPurchasingModule { }

    public sealed class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public sealed class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// Always true here; in Unity IAP it follows what the store reports for the product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
    }

    public sealed class ProductCollection
    {
        internal List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public sealed class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public sealed class IDs : IEnumerable
    {
        readonly Dictionary<string, string> stores = new Dictionary<string, string>();
        public void Add(string id, params string[] storeNames) { foreach (string s in storeNames) stores[s] = id; }
        public IEnumerator GetEnumerator() { return stores.GetEnumerator(); }
    }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public sealed class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public sealed class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
        /// <summary>
        /// The store IDs are dropped, so each product keeps its own id on every store, unlike Unity
        /// IAP, which maps it to each store's id.
        /// </summary>
        public void AddProduct(string id, ProductType type, IDs storeIDs) { products.Add(new ProductDefinition { id = id, type = type }); }
        public T Configure<T>() where T : class { return this as T; }
        public void SetPublicKey(string key) { }
    }

    public static class UnityPurchasing
    {
        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            public T GetExtension<T>() where T : class { return this as T; }
            /// <summary>
            /// Answers false at once without asking any store, unlike Unity IAP's Apple extension,
            /// which reports the restore's outcome once the App Store replies.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) { callback(false); }

            public void InitiatePurchase(Product product)
            {
                if (!paid)
                {
                    Debug.Log("Store: purchase of " + product.definition.id + " refused (unpaid)");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                // A Google Play receipt: its Payload is a JSON text whose "json" is a JSON text in turn.
                string token = Guid.NewGuid().ToString("N");
                JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
                string json = JsonSerializer.Serialize(new Dictionary<string, string> { ["productId"] = product.definition.id, ["purchaseToken"] = token }, plain);
                string payload = JsonSerializer.Serialize(new Dictionary<string, string> { ["json"] = json, ["signature"] = "" }, plain);
                product.receipt = JsonSerializer.Serialize(new Dictionary<string, string> { ["Store"] = GooglePlay.Name, ["TransactionID"] = token, ["Payload"] = payload }, plain);
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }

        static bool paid;

        /// <summary>Only a test's own call switches the stand-in to paid.</summary>
        public static void SetPaidForTest(bool value) { paid = value; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener };
            store.products.all.AddRange(builder.products.Select(d => new Product { definition = d }));
            // OnInitialized is called before Initialize returns, whereas Unity IAP reports
            // initialization asynchronously.
            listener.OnInitialized(store, store);
        }

        /// <summary>
        /// Does nothing here; Unity IAP clears its log of transactions.
        /// </summary>
        public static void ClearTransactionLog() { }
    }
}
