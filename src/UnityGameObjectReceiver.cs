/*
 * Receives purchase callbacks as string messages, reports analytics events and relays each outcome
 * to other scene objects. It uses BroadcastMessage with DontRequireReceiver, so no listener has to
 * exist.
 */
using UnityEngine;

public class UnityGameObjectReceiver : MonoBehaviour 
{
	private string _log;
	public string logInfo
	{
		get { return _log; }
	}
	
	
	public void OnBillingSupported(string message)
	{
	}
	
	public void OnPurchaseStateChange(string message)
	{
	}

	public void OnRequestPurchaseResponse(string message)
	{
		// Only the exact string RESULT_OK counts; any other response is ignored here.
		if ("RESULT_OK" == message)
		{
			FlurryWrapper.SendEvent("IAP OK");
			GameObject.Find("guns").BroadcastMessage("ResultOK", SendMessageOptions.DontRequireReceiver); 
		}
	}

	public void OnRestoreTransactionsResponse(string message)
	{
	}

	public void OnPurchaseResponse(string message)
	{
		// The message is JSON mapped onto PurchaseInfo and stored before the main camera's
		// hierarchy is asked to refresh.
		PurchaseInfo purchase = LitJson.JsonMapper.ToObject<PurchaseInfo>(message);
		AndroidPurchases.UpdatePurchase(purchase);
		
		GameObject main = GameObject.FindGameObjectWithTag("MainCamera");
		if (main != null)
		{
			main.BroadcastMessage("RefreshAfterPurchase", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnError(string message)
	{
		FlurryWrapper.SendEvent("IAP Error");
		GameObject main = GameObject.FindGameObjectWithTag("MainCamera");
		if (main != null)
		{
			main.BroadcastMessage("PurchaseError", SendMessageOptions.DontRequireReceiver);
		}
	}
}
