// Stand-in for the game's achievement service: no network; it records and logs each unlock.
using System.Collections.Generic;
using UnityEngine;

public static class PlayServicesManager
{
	public static List<string> Unlocked = new List<string>();

	public static void UnlockAchievement(string id)
	{
		Unlocked.Add(id);
		Debug.Log("PlayServicesManager: achievement " + id + " unlocked");
	}
}
