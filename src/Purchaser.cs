using UnityEngine;
using System.Collections;
using UnityEngine.Purchasing;

/// <summary>
/// The store client: buys and restores the one non-consumable product that unlocks the full game,
/// and hands every answer to Manager_Game.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {

	private Manager_Game c_GAME;

	const string unlock_ID = "full_game";

	public bool iAP_button;

	private StoreController s_Controller;

	void Awake() {
		c_GAME = GameObject.Find("Manager").GetComponent<Manager_Game>();
	}

	void Start() {
		StoreController.Initialize(this, unlock_ID, ProductType.NonConsumable);
	}

	public void BuyNonConsumable() {
		if (s_Controller == null) {
			c_GAME.full_active(false);
		} else {
			s_Controller.InitiatePurchase(unlock_ID);
		}
	}

	public void RestorePurchases() {
		if (s_Controller == null) {
			c_GAME.full_active(false);
		} else {
			s_Controller.RestoreTransactions(unlock_ID, Restore_Finished);
		}
	}

	void Restore_Finished(bool found) {
		// A restore that found the unlock has already answered through ProcessPurchase.
		if (!found) {
			c_GAME.full_active(false);
		}
	}

	public void OnInitialized(StoreController controller) {
		s_Controller = controller;
	}

	/// <summary>
	/// A purchase the player asked for answers full_active; one the store hands in by itself (at
	/// start, after a reinstall) answers full_active_AUTO.
	/// </summary>
	public void ProcessPurchase(string product_id) {
		if (product_id == unlock_ID) {
			if (iAP_button) {
				c_GAME.full_active(true);
			} else {
				c_GAME.full_active_AUTO();
			}
			iAP_button = false;
		}
	}

	public void OnPurchaseFailed(string product_id, string reason) {
		print("Purchase failed: " + reason);
		iAP_button = false;
		c_GAME.full_active(false);
	}
}
