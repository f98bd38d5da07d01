// Stand-in for the game's cross-promotion ad service: no network; it logs the request.
using UnityEngine;

public static class TapdaqAdManagerU4
{
	public static void LoadCP(int level)
	{
		Debug.Log("TapdaqAdManagerU4: cross-promotion requested for level " + level);
	}
}
