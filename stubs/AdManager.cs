// Stand-in for the game's ad service (interstitials): no network; it logs the request.
using UnityEngine;

public static class AdManager
{
	public static void LoadMopub()
	{
		Debug.Log("AdManager: interstitial requested");
	}
}
