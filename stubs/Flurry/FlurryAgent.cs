// Stand-in for Flurry analytics: logs each call.
using UnityEngine;

public class FlurryAgent {
	/// <summary>
	/// Ignores apiKey; Flurry itself starts a session with it.
	/// </summary>
	public void onStartSession (string apiKey) {
		Debug.Log("flurry: start session");
	}

	public void setContinueSessionMillis (long millis) {
		Debug.Log("flurry: continue session " + millis + " ms");
	}

	public void onEndSession () {
		Debug.Log("flurry: end session");
	}

	public void setUserID (string id) {
		Debug.Log("flurry: user " + id);
	}

	public void onPageView () {
		Debug.Log("flurry: page view");
	}

	public void logEvent (string e) {
		Debug.Log("flurry: event " + e);
	}
}
