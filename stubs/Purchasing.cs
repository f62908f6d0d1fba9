// Stand-in for Unity IAP (UnityEngine.Purchasing). The store knows the products the
// ConfigurationBuilder added, always initialises (OnInitialized on the next frame), and answers a
// purchase unpaid (OnPurchaseFailed, PaymentDeclined) on the next frame, unless a test has set
// StandInStore.PayNextPurchase: then it pays that one purchase through ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }
    public class StandardPurchasingModule : IPurchasingModule { public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); } }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    /// <summary>Store-specific product ids, by store name.</summary>
    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) ids[s] = id; }
        IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }
    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }
    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        /// <summary>
        /// Always true in this stub; in Unity IAP it reports whether the store offered the product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }
    public class ProductCollection
    {
        internal Product[] products;
        public Product[] all { get { return products; } }
        public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
    }
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        /// <summary>
        /// Both module arguments are ignored here and a new builder is returned each time.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }
        /// <summary>
        /// This stub ignores storeIDs, so storeSpecificId always equals id; Unity IAP uses the id
        /// given for the current store.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, builder);
            StandInStore.Later(() => listener.OnInitialized(store, store));
        }
    }

    /// <summary>The stand-in's app store. Its switches are for tests only.</summary>
    public sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>Makes the store pay the next purchase (then it goes back to unpaid).</summary>
        public static bool PayNextPurchase;
        /// <summary>Prices by product id; a product not listed costs 0.99 USD.</summary>
        public static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal>();

        readonly IStoreListener listener;
        public ProductCollection products { get; private set; }

        internal StandInStore(IStoreListener listener, ConfigurationBuilder builder)
        {
            this.listener = listener;
            products = new ProductCollection
            {
                products = builder.products.Select(d => new Product
                {
                    definition = d,
                    metadata = new ProductMetadata { localizedPrice = Prices.TryGetValue(d.id, out decimal p) ? p : 0.99m, isoCurrencyCode = "USD" }
                }).ToArray()
            };
        }

        public void InitiatePurchase(Product product)
        {
            bool paid = PayNextPurchase;
            PayNextPurchase = false;
            Later(() =>
            {
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            });
        }
        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }
        public void RestoreTransactions(Action<bool> callback) { Later(() => callback(true)); }

        /// <summary>Runs the store's answer on the next frame, as the device store answers later.</summary>
        internal static void Later(Action answer)
        {
            int frame = Time.frameCount;
            Action tick = null;
            tick = () =>
            {
                if (Time.frameCount <= frame) return;
                Engine.OnFrame -= tick;
                Engine.Guard(() => { answer(); return null; });
            };
            Engine.OnFrame += tick;
        }
    }
}
