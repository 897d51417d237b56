// Stand-in for the in-app billing plugin (Java class com.platoevolved.inappbilling.UnityAndroidInterface).
// It answers the game through the object "UnityGameObjectReceiver", and always unpaid: a purchase ends in
// an error and a restore finds nothing.
using UnityEngine;

namespace com.platoevolved.inappbilling {
	public class UnityAndroidInterface {
		static void Answer (string method, string message) {
			GameObject receiver = GameObject.Find("UnityGameObjectReceiver");
			if (receiver != null) receiver.SendMessage(method, message);
		}

		public static void StartInAppBilling (string publicKey) {
			Answer("OnBillingSupported", "RESULT_OK");
		}

		public static void StopInAppBilling () {
		}

		public static void PurchaseItem (string productId) {
			Answer("OnError", "purchase of " + productId + " not paid");
		}

		public static void RestoreTransactions () {
			Answer("OnRestoreTransactionsResponse", "RESULT_OK");
		}
	}
}
