/*
 * Builds a Unity IAP catalog of three star packs, two non-consumables and one "hero_" product per
 * GameEngine juggler, then starts the store. OnInitialized later stores the controller and
 * extensions and tells the listener, and until then buy requests are dropped. ProcessPurchase
 * matches each bought id against the same arrays and the hero prefix to choose the listener call.
 * It also reports the sale to analytics and returns Complete. init needs GameEngine.instance and
 * its jugglers to be ready, and a listener that stays valid for all store callbacks.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP front: starts the store with the star packs, the non-consumables and one product per
/// hero, and passes every answer of the store on to its InAppsListener.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Hero product ids are this prefix plus the juggler id: juggler 12 gives "hero_12", and
	/// ProcessPurchase parses 12 back out of it.
	/// </summary>
	public static string jugglerHeroPrefix = "hero_";

	// Indexed by the ProductsConsumable and ProductsNonConsumable ordinals.
	protected static string[] consumableIds = { "coins_200", "coins_500", "coins_1000" };
	/// <summary>
	/// Parallel to consumableIds: index 1, "coins_500", credits 500 stars.
	/// </summary>
	protected static int[] consumableStars = { 200, 500, 1000 };
	protected static string[] nonConsumableIds = { "remove_ads", "all_levels" };

	protected IStoreController storeController;
	protected IExtensionProvider storeExtensions;

	protected InAppsListener listener;

	public void init(InAppsListener lis)
	{
		listener = lis;

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		for (int i = 0; i < consumableIds.Length; i++)
		{
			builder.AddProduct(consumableIds[i], ProductType.Consumable);
		}

		for (int i = 0; i < nonConsumableIds.Length; i++)
		{
			builder.AddProduct(nonConsumableIds[i], ProductType.NonConsumable);
		}

		// Every hero of the shop can be bought.
		for (int i = 0; i < GameEngine.instance.jugglers.Count; i++)
		{
			builder.AddProduct(jugglerHeroPrefix + GameEngine.instance.jugglers[i].jugglerId, ProductType.NonConsumable);
		}

		UnityPurchasing.Initialize(this, builder);
	}

	public bool IsInitialized()
	{
		// Both are set together in OnInitialized; after a failed initialization they stay null.
		return storeController != null && storeExtensions != null;
	}

	public string getProductPrice(ProductsConsumable product)
	{
		// Needs an initialized store, since storeController is null before OnInitialized. The enum
		// ordinal indexes the array, so ordinal 1 selects "coins_500".
		return storeController.products.WithID(consumableIds[(int)product]).metadata.localizedPriceString;
	}

	public string getProductPrice(ProductsNonConsumable product)
	{
		return storeController.products.WithID(nonConsumableIds[(int)product]).metadata.localizedPriceString;
	}

	/// <summary>
	/// Null while the store is not ready or does not know the hero.
	/// </summary>
	public string getHeroPrize(int jugglerId)
	{
		if (!IsInitialized())
		{
			return null;
		}

		// WithID gives null for an id the catalog lacks, for example a juggler added after init.
		Product product = storeController.products.WithID(jugglerHeroPrefix + jugglerId);
		if (product == null)
		{
			return null;
		}
		return product.metadata.localizedPriceString;
	}

	public void buyConsumable(ProductsConsumable product)
	{
		buyProduct(consumableIds[(int)product]);
	}

	public void buyNonConsumable(ProductsNonConsumable product)
	{
		buyProduct(nonConsumableIds[(int)product]);
	}

	public void buyNonConsumable(string productId)
	{
		buyProduct(productId);
	}

	protected void buyProduct(string productId)
	{
		// Before initialization the request is dropped and the listener hears nothing.
		if (IsInitialized())
		{
			Debug.Log("Buying " + productId);
			storeController.InitiatePurchase(productId);
		}
	}

	/// <summary>
	/// What is restored comes back through ProcessPurchase; the callback only tells whether the
	/// restore ran.
	/// </summary>
	public void RestorePurchases()
	{
		if (!IsInitialized())
		{
			listener.onPurchasesRestoredFailed();
			return;
		}

		// Uses the Apple store extension; the bool only tells whether the restore ran.
		storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => {
			if (result)
			{
				listener.onPurchasesRestored();
			}
			else
			{
				listener.onPurchasesRestoredFailed();
			}
		});
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		storeController = controller;
		storeExtensions = extensions;
		// The listener is called after both fields are set, so it can query prices straight away.
		listener.onInAppsInitialised();
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// The listener is not told, and IsInitialized stays false.
		Debug.Log("Purchasing init failed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		Product product = args.purchasedProduct;
		string id = product.definition.id;

		for (int i = 0; i < consumableIds.Length; i++)
		{
			if (id == consumableIds[i])
			{
				listener.onMoneyAdded(consumableStars[i]);
			}
		}

		for (int i = 0; i < nonConsumableIds.Length; i++)
		{
			if (id == nonConsumableIds[i])
			{
				// The ordinal is passed both as the enum and as a plain index, together with the
				// product id.
				listener.onNonConsumablePurchased((ProductsNonConsumable)i, i, id);
			}
		}

		if (id.StartsWith(jugglerHeroPrefix))
		{
			// For "hero_12", Substring(5) gives "12"; a suffix that is not a number makes
			// int.Parse throw.
			listener.onHeroPurchased(int.Parse(id.Substring(jugglerHeroPrefix.Length)));
		}

		ApplovinAnals.instance.reportProduct(id, (float)product.metadata.localizedPrice, product.metadata.isoCurrencyCode);

		// Complete tells Unity IAP the purchase is finished, so it is not delivered again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		// The listener gets the reason's enum name as text, such as "UserCancelled".
		listener.onPurchaseFail(reason.ToString());
	}
}
