// Stand-in for the store's in-app billing service: every purchase is answered unpaid. The answer
// comes from BillingService.store, which a test may replace with its own store.
using System;
using UnityEngine;

namespace Billing {

	/// <summary>The store's answer to one purchase.</summary>
	public class PurchaseResult {
		public readonly string sku;
		public readonly bool paid;
		/// <summary>Why the purchase did not go through (null when paid).</summary>
		public readonly string error;

		public PurchaseResult(string sku, bool paid, string error) {
			this.sku = sku;
			this.paid = paid;
			this.error = error;
		}
	}

	/// <summary>What answers a purchase.</summary>
	public interface IStore {
		PurchaseResult Buy(string sku);
	}

	/// <summary>No payment is ever made here.</summary>
	public class UnpaidStore : IStore {
		public PurchaseResult Buy(string sku) {
			return new PurchaseResult(sku, false, "The payment was not completed.");
		}
	}

	public static class BillingService {
		public static IStore store = new UnpaidStore();

		/// <summary>Asks the store for the product. As on the phone, where the store's own purchase
		/// screen comes in between, the answer arrives later: at the end of the frame.</summary>
		public static void Purchase(string sku, Action<PurchaseResult> onResult) {
			Engine.Print("[Billing] purchase asked: " + sku);
			Action answer = null;
			answer = () => {
				Engine.frameHooks -= answer;
				PurchaseResult result = store.Buy(sku);
				Engine.Print("[Billing] " + sku + " answered " + (result.paid ? "paid" : "unpaid: " + result.error));
				try {
					onResult(result);
				} catch (Exception e) {
					Debug.LogException(e);
				}
			};
			Engine.frameHooks += answer;
		}
	}
}
