// Stand-in for Unity IAP (UnityEngine.Purchasing): the scripted-purchasing API (ConfigurationBuilder,
// StandardPurchasingModule, UnityPurchasing.Initialize, IStoreListener, IStoreController,
// IExtensionProvider, IAppleExtensions.RestoreTransactions). The store is local: it initializes at
// once with the products it is given, prices the i-th of them "$i.99" (USD), answers every purchase
// unpaid (OnPurchaseFailed with PaymentDeclined) and restores nothing. Only a test may set
// FakeStore.approve to make purchases go through.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined }

	// No reason is ever given: the stand-in store always initializes.
	public enum InitializationFailureReason { }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public decimal localizedPrice { get; private set; }
		public string isoCurrencyCode { get; private set; }

		public ProductMetadata(string priceString, decimal price, string currencyCode)
		{
			localizedPriceString = priceString;
			localizedPrice = price;
			isoCurrencyCode = currencyCode;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }

		public Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
		}
	}

	public class ProductCollection
	{
		protected List<Product> products;

		public ProductCollection(List<Product> products)
		{
			this.products = products;
		}

		// null when the store has no product with that id.
		public Product WithID(string id)
		{
			return products.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		public PurchaseEventArgs(Product purchasedProduct)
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
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			FakeStore store = new FakeStore(listener, builder.products);
			Debug.Log("Store: initialized with " + builder.products.Count + " products");
			listener.OnInitialized(store, store);
		}
	}

	// The store the stand-in runs in place of the app store.
	public class FakeStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		// Only tests set this: while true, purchases are approved instead of declined.
		public static bool approve = false;

		protected IStoreListener listener;

		public ProductCollection products { get; private set; }

		public FakeStore(IStoreListener listener, List<ProductDefinition> definitions)
		{
			this.listener = listener;
			List<Product> list = new List<Product>();
			for (int i = 0; i < definitions.Count; i++)
			{
				decimal price = i + 0.99m;
				list.Add(new Product(definitions[i], new ProductMetadata("$" + price.ToString("0.00", CultureInfo.InvariantCulture), price, "USD")));
			}
			products = new ProductCollection(list);
		}

		public void InitiatePurchase(string productId)
		{
			Product product = products.WithID(productId);
			if (approve)
			{
				Debug.Log("Store: purchase of " + productId + " approved");
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
			else
			{
				Debug.Log("Store: purchase of " + productId + " declined (unpaid)");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public T GetExtension<T>()
		{
			return (T)(object)this;
		}

		// Nothing was ever bought here, so the restore succeeds and hands back no purchases.
		public void RestoreTransactions(Action<bool> callback)
		{
			Debug.Log("Store: restore found no purchases");
			callback(true);
		}
	}
}
