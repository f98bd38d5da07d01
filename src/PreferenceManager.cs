using UnityEngine;
using System;

/// <summary>
/// Saved counters and flags of the game; coins and cash are the gold and cash that
/// PlayerPreferenceManager holds.
/// </summary>
public class PreferenceManager
{
	public static int NumberOfTimesGameIsPlayed
	{
		get
		{
			return PlayerPrefs.GetInt("NumberOfTimesGameIsPlayed", 0);
		}
		set
		{
			PlayerPrefs.SetInt("NumberOfTimesGameIsPlayed", value);
		}
	}

	public static int GetAirStrikeTutorial()
	{
		return PlayerPrefs.GetInt("AirStrikeTutorial", 0);
	}

	public static void SetAirStrikeTutorial()
	{
		PlayerPrefs.SetInt("AirStrikeTutorial", 1);
	}

	public static int GetMissileTutorial()
	{
		return PlayerPrefs.GetInt("MissileTutorial", 0);
	}

	public static void SetMissileTutorial()
	{
		PlayerPrefs.SetInt("MissileTutorial", 1);
	}

	public static int GetRocketTutorial()
	{
		return PlayerPrefs.GetInt("RocketTutorial", 0);
	}

	public static void SetRocketTutorial()
	{
		PlayerPrefs.SetInt("RocketTutorial", 1);
	}

	/// <summary>
	/// Local time at which the promo ends; saved as ticks, none saved means it has ended.
	/// </summary>
	public static DateTime getPromoTimer()
	{
		return new DateTime(long.Parse(PlayerPrefs.GetString("PromoTimer", "0")), DateTimeKind.Local);
	}

	/// <summary>
	/// Every helicopter bought and the top grade of rocket, cannon and bomb selected.
	/// </summary>
	public static bool AllBoughtAndUpgraded()
	{
		return StoreUIManager.AllHelisBought() &&
			PlayerPreferenceManager.GetSelectedRocket() == WorkshopUIManager.RocketType.EXPERT &&
			PlayerPreferenceManager.GetSelectedCannon() == WorkshopUIManager.CannonType.EXPERT &&
			PlayerPreferenceManager.GetSelectedBomb() == WorkshopUIManager.BombType.EXPERT;
	}

	public static void addCoins(int coins)
	{
		PlayerPreferenceManager.AddGold(coins);
	}

	public static void addCash(int cash)
	{
		PlayerPreferenceManager.AddCash(cash);
	}

	public static void SetWeaponBought(Constant.Player_Secondary_Weapon_Type type, int count)
	{
		PlayerPrefs.SetInt("WeaponBought" + type, count);
	}

	/// <summary>
	/// The player's health with its upgrades; without any, the plain health.
	/// </summary>
	public static int getUpgradedHealth()
	{
		return PlayerPrefs.GetInt("UpgradedHealth", PlayerPreferenceManager.GetPlayerHealth());
	}
}
