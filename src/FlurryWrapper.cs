/*
 * Wraps a single analytics agent in static calls. The first user id, page view or event creates it
 * and starts a session, and every call runs under one lock; Stop ends the session only if the
 * agent exists.
 */
using UnityEngine;

public class FlurryWrapper
{
	private static FlurryAgent agent;
	private static readonly string lockObject = "lock";
	
	static void Init() {
		agent = new FlurryAgent();
		agent.onStartSession ("YOUR_FLURRY_API_KEY");
		agent.setContinueSessionMillis(60000); // one minute
	}
	
	public static void Stop() {
		lock (lockObject) {
			if (agent != null) {
				agent.onEndSession ();
			}
		}
	}
	public static void SendUserId(string id) {
		lock (lockObject) {
			if (agent == null) {
				Init ();
			}
			agent.setUserID (id);
		}
	}
	public static void PageView() {
		lock (lockObject) {
			if (agent == null) {
				Init ();
			}
			agent.onPageView ();
		}
	}
	
	public static void SendEvent(string e) {
		lock (lockObject) {
			if (agent == null) {
				Init ();
			}
			agent.logEvent (e);
		}
	}
}
