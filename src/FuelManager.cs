using UnityEngine;

public class FuelManager
{
	const float MAX_FUEL = 100;

	/// <summary>
	/// Saved fuel as a fraction of a full tank; a new player's tank is full.
	/// </summary>
	public static float FuelPercentage
	{
		get
		{
			return PlayerPrefs.GetFloat("Fuel", MAX_FUEL) / MAX_FUEL;
		}
	}
}
