// Stand-in for Unity IAP, UnityEngine.Purchasing (not the real Unity IAP): a local store that lists the products added and answers every purchase unpaid unless Host.ApprovePurchases.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing {
	public enum ProductType { NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum InitializationFailureReason { NoProductsAvailable }
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IPurchasingModule { }
	public interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>(); }
	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}
	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule : IPurchasingModule {
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder {
		internal List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			if (!products.Any(p => p.id == id)) products.Add(new ProductDefinition(id));
			return this;
		}
	}

	public class ProductDefinition {
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductDefinition(string id) { this.id = id; storeSpecificId = id; }
	}

	public class ProductMetadata {
		public string localizedPriceString { get; }
		public ProductMetadata(string price) { localizedPriceString = price; }
	}

	public class Product {
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase => true;
		internal Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata("$0.99"); }
	}

	public class ProductCollection {
		internal List<Product> all = new List<Product>();
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public static class UnityPurchasing {
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			if (builder.products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
			var store = new StandInStore(listener);
			foreach (var d in builder.products) store.products.all.Add(new Product(d));
			listener.OnInitialized(store, store);
		}
	}

	class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions {
		IStoreListener listener;
		public ProductCollection products { get; } = new ProductCollection();
		public StandInStore(IStoreListener listener) { this.listener = listener; }

		// a listener destroyed by Host.Reset is replaced by the live one of its type (the game keeps this store in a static)
		IStoreListener Listener() {
			if (listener is Object o && !o) listener = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(m => m.GetType() == o.GetType()) as IStoreListener;
			return listener;
		}

		public void InitiatePurchase(Product product) {
			Host.PurchaseRequests.Add(product.definition.id);
			if (Listener() == null) return;
			if (!Host.ApprovePurchases) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
			Host.OwnedProducts.Add(product.definition.id);
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		public T GetExtension<T>() => (T)(object)this;

		public void RestoreTransactions(Action<bool> callback) {
			if (!Host.ApprovePurchases || Listener() == null) { callback(false); return; }
			foreach (var p in products.all.Where(p => Host.OwnedProducts.Contains(p.definition.id))) listener.ProcessPurchase(new PurchaseEventArgs(p));
			callback(true);
		}
	}
}
