// Stand-in for Unity IAP (UnityEngine.Purchasing): billing answers unpaid; only a test's own call to UnityPurchasing.LetNextPurchaseSucceedForTest lets one purchase through.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Initialize turns each product definition from the ConfigurationBuilder into an available
	/// Product and hands the listener a store controller. InitiatePurchase checks availability and
	/// pending state, then succeeds only by consuming the receipt queued for tests and passing it
	/// to ProcessPurchase. A Pending result holds the product until ConfirmPendingPurchase, after
	/// which a consumable's receipt is cleared.
	/// </summary>
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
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

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product, string payload);

		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product i, PurchaseFailureReason p);

		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}

		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public override bool Equals(object obj)
		{
			ProductDefinition other = obj as ProductDefinition;
			return other != null && other.id == id;
		}

		public override int GetHashCode()
		{
			return id.GetHashCode();
		}
	}

	public class ProductMetadata
	{
		public ProductMetadata(string priceString, string title, string currencyCode, decimal localizedPrice)
		{
			localizedPriceString = priceString;
			localizedTitle = title;
			isoCurrencyCode = currencyCode;
			this.localizedPrice = localizedPrice;
		}

		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; private set; }
		public string isoCurrencyCode { get; private set; }
		public decimal localizedPrice { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		readonly Dictionary<string, Product> m_ById = new Dictionary<string, Product>();

		internal ProductCollection(IEnumerable<Product> products)
		{
			foreach (Product product in products)
			{
				m_ById[product.definition.id] = product;
			}
		}

		public Product WithID(string id)
		{
			Product product;
			return id != null && m_ById.TryGetValue(id, out product) ? product : null;
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public class IDs : System.Collections.IEnumerable
	{
		readonly Dictionary<string, string> m_Dic = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				m_Dic[store] = id;
			}
		}

		internal bool TryGetValue(string store, out string id)
		{
			return m_Dic.TryGetValue(store, out id);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_Dic.GetEnumerator();
		}
	}

	public class StandardPurchasingModule
	{
		static StandardPurchasingModule s_Instance;

		StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			if (s_Instance == null)
			{
				s_Instance = new StandardPurchasingModule();
			}
			return s_Instance;
		}

		internal string storeName
		{
			get
			{
				switch (Application.platform)
				{
					case RuntimePlatform.Android:
						return GooglePlay.Name;
					case RuntimePlatform.IPhonePlayer:
						return AppleAppStore.Name;
					default:
						return "fake";
				}
			}
		}

		public override string ToString()
		{
			return string.Format("StandardPurchasingModule ({0})", storeName);
		}
	}

	public class ConfigurationBuilder
	{
		readonly HashSet<ProductDefinition> m_Products = new HashSet<ProductDefinition>();

		ConfigurationBuilder(StandardPurchasingModule module)
		{
			this.module = module;
		}

		internal StandardPurchasingModule module { get; private set; }

		public HashSet<ProductDefinition> products { get { return m_Products; } }

		public static ConfigurationBuilder Instance(StandardPurchasingModule first)
		{
			return new ConfigurationBuilder(first);
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeSpecificId;
			if (storeIDs == null || !storeIDs.TryGetValue(module.storeName, out storeSpecificId))
			{
				storeSpecificId = id;
			}
			m_Products.Add(new ProductDefinition(id, storeSpecificId, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static string s_NextPurchaseReceipt;

		public static void LetNextPurchaseSucceedForTest(string receipt)
		{
			s_NextPurchaseReceipt = receipt;
		}

		internal static string TakeTestReceipt()
		{
			string receipt = s_NextPurchaseReceipt;
			s_NextPurchaseReceipt = null;
			return receipt;
		}

		/// <summary>
		/// OnInitialized is called before Initialize returns, and OnInitializeFailed is never
		/// called here, whereas Unity IAP reports the outcome later, after contacting the store.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<Product> products = new List<Product>();
			foreach (ProductDefinition definition in builder.products)
			{
				// Metadata takes the product id as its title, empty price and currency strings and
				// a price of zero, instead of values from a store.
				Product product = new Product(definition, new ProductMetadata(string.Empty, definition.id, string.Empty, 0m));
				product.availableToPurchase = true;
				products.Add(product);
			}
			listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
		}

		class ExtensionProvider : IExtensionProvider
		{
		}

		class StoreController : IStoreController
		{
			readonly IStoreListener m_Listener;
			readonly HashSet<Product> m_Pending = new HashSet<Product>();

			public StoreController(IStoreListener listener, ProductCollection products)
			{
				m_Listener = listener;
				this.products = products;
			}

			public ProductCollection products { get; private set; }

			public void InitiatePurchase(Product product, string payload)
			{
				if (product == null || products.WithID(product.definition.id) != product || !product.availableToPurchase)
				{
					m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
					return;
				}
				if (m_Pending.Contains(product))
				{
					m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
					return;
				}
				string receipt = TakeTestReceipt();
				if (receipt == null)
				{
					m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
					return;
				}
				product.receipt = receipt;
				if (m_Listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
				{
					m_Pending.Add(product);
				}
				else
				{
					Finish(product);
				}
			}

			public void ConfirmPendingPurchase(Product product)
			{
				if (product != null && m_Pending.Remove(product))
				{
					Finish(product);
				}
			}

			static void Finish(Product product)
			{
				if (product.definition.type == ProductType.Consumable)
				{
					product.receipt = null;
				}
			}
		}
	}
}
