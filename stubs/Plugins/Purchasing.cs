// Stand-in for the billing service (UnityEngine.Purchasing), not rebuilt: it answers unpaid. A purchase
// fails as declined and a restore finds nothing, unless a test's own call to Set_Paid(true) says the
// player has paid; no start, setting or file of the game can say so.
using System;

namespace UnityEngine.Purchasing {

	public enum ProductType { NonConsumable }

	/// <summary>The store's answers.</summary>
	public interface IStoreListener {
		void OnInitialized(StoreController controller);
		/// <summary>A purchase the store has taken, bought now or handed in again.</summary>
		void ProcessPurchase(string product_id);
		void OnPurchaseFailed(string product_id, string reason);
	}

	public class StoreController {
		static bool paid;
		readonly IStoreListener listener;

		StoreController(IStoreListener listener) { this.listener = listener; }

		/// <summary>For tests only: whether the player has paid for every product.</summary>
		public static void Set_Paid(bool has_paid) { paid = has_paid; }

		/// <summary>Starts the store with one product; a store that holds the purchase hands it in at once.</summary>
		public static void Initialize(IStoreListener listener, string product_id, ProductType type) {
			var controller = new StoreController(listener);
			listener.OnInitialized(controller);
			if (paid) { listener.ProcessPurchase(product_id); }
		}

		public void InitiatePurchase(string product_id) {
			if (paid) {
				listener.ProcessPurchase(product_id);
			} else {
				listener.OnPurchaseFailed(product_id, "declined");
			}
		}

		/// <summary>Hands in again every purchase the store holds, then tells whether there was any.</summary>
		public void RestoreTransactions(string product_id, Action<bool> finished) {
			if (paid) { listener.ProcessPurchase(product_id); }
			finished(paid);
		}
	}
}
