using UnityEngine;

public class FlurryWrapper
{
	private static FlurryAgent agent;
	private static readonly string lok = "lock";
	
	static void Init() {
		agent = new FlurryAgent();
		agent.onStartSession ("YOUR_FLURRY_API_KEY");
		agent.setContinueSessionMillis(60000); // one minute
	}
	
	public static void Stop() {
		lock (lok) {
			if (agent != null) {
				agent.onEndSession ();
			}
		}
	}
	public static void SendUserId(string id) {
		lock (lok) {
			if (agent == null) {
				Init ();
			}
			agent.setUserID (id);
		}
	}
	public static void PageView() {
		lock (lok) {
			if (agent == null) {
				Init ();
			}
			agent.onPageView ();
		}
	}
	
	public static void SendEvent(string e) {
		lock (lok) {
			if (agent == null) {
				Init ();
			}
			agent.logEvent (e);
		}
	}
}
