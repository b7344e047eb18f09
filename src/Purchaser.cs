using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Reaches the app store for the one non-consumable that removes ads and unlocks everything.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {
	public static string kProductIDNonConsumable = "dlc";
	IStoreController storeController;

	void Start () {
		UnityPurchasing.Initialize (this, ConfigurationBuilder.Instance ().AddProduct (kProductIDNonConsumable, ProductType.NonConsumable));
	}
	public bool IsInitialized () {
		return storeController != null;
	}
	public void OnInitialized (IStoreController controller) {
		storeController = controller;
	}

	/// <summary>
	/// Only an owned product found in the store sets ownsDLC.
	/// </summary>
	public void RestorePurchases () {
		if (storeController.products.WithID (kProductIDNonConsumable).hasReceipt) {
			PlayerPrefs.SetInt ("ownsDLC", 1);
		}
	}
}
