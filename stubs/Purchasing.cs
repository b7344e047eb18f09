// Stand-in for the app store that Purchaser talks to (Unity IAP): it answers unpaid. The store
// starts with the next frame, and a product has a receipt only after a test's own call to
// MarkOwned; no start, option or command of the example calls it.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }

	public class ConfigurationBuilder
	{
		internal List<string> products = new List<string> ();
		public static ConfigurationBuilder Instance () { return new ConfigurationBuilder (); }
		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			products.Add (id);
			return this;
		}
	}

	public class Product
	{
		internal string id;
		public bool hasReceipt { get { return UnityPurchasing.owned.Contains (id); } }
	}

	public class ProductCollection
	{
		internal List<string> ids;
		public Product WithID (string id) { return ids.Contains (id) ? new Product { id = id } : null; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller);
	}

	public static class UnityPurchasing
	{
		internal static HashSet<string> owned = new HashSet<string> ();

		class Controller : IStoreController
		{
			public ProductCollection products { get; set; }
		}

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			Controller controller = new Controller { products = new ProductCollection { ids = builder.products } };
			Engine.Later (() => listener.OnInitialized (controller));
		}

		/// <summary>For a test's own call only: the store holds a purchase of the product.</summary>
		public static void MarkOwned (string productId)
		{
			owned.Add (productId);
		}
	}
}
