// Stand-in for the ad network: only records whether the banner shows.
using UnityEngine;

public static class AdBanner {
	public static bool showing;

	public static void Show (bool show) {
		if (show != showing) Debug.Log("ads: banner " + (show ? "shown" : "hidden"));
		showing = show;
	}
}
