using UnityEngine;
using System;

/// <summary>
/// The player's saved progress and hangar choices, kept in PlayerPrefs. Changes of gold, cash,
/// level and XP are announced with the new value.
/// </summary>
public class PlayerPreferenceManager
{
	public static event Action<int> OnCoinValueChanged;
	public static event Action<int> OnCashValueChanged;
	public static event Action<int> OnLevelValueChanged;
	/// <summary>
	/// Carries the XP bar's new fraction.
	/// </summary>
	public static event Action<float> OnXPChanged;

	public static int GetGold()
	{
		return PlayerPrefs.GetInt("Gold", 0);
	}

	public static void AddGold(int amount)
	{
		PlayerPrefs.SetInt("Gold", GetGold() + amount);
		if (OnCoinValueChanged != null)
			OnCoinValueChanged(GetGold());
	}

	public static int GetCash()
	{
		return PlayerPrefs.GetInt("Cash", 0);
	}

	public static void AddCash(int amount)
	{
		PlayerPrefs.SetInt("Cash", GetCash() + amount);
		if (OnCashValueChanged != null)
			OnCashValueChanged(GetCash());
	}

	public static int GetCurrentLevel()
	{
		return PlayerPrefs.GetInt("Level", 1);
	}

	public static int Getlevel()
	{
		return GetCurrentLevel();
	}

	public static void IncrementCurrentLevel(int levels)
	{
		PlayerPrefs.SetInt("Level", GetCurrentLevel() + levels);
		if (OnLevelValueChanged != null)
			OnLevelValueChanged(GetCurrentLevel());
	}

	/// <summary>
	/// XP over the XP the next level needs: 100 for each level the player has.
	/// </summary>
	public static float GetPercentageLevelUpBar()
	{
		return PlayerPrefs.GetInt("XP", 0) / (GetCurrentLevel() * 100f);
	}

	public static void ResetCurrentXP()
	{
		PlayerPrefs.SetInt("XP", 0);
		if (OnXPChanged != null)
			OnXPChanged(GetPercentageLevelUpBar());
	}

	public static StoreUIManager.StoreHeliType GetSelectedHelicopter()
	{
		return (StoreUIManager.StoreHeliType)PlayerPrefs.GetInt("SelectedHeli", (int)StoreUIManager.StoreHeliType.LITTLEBIRD);
	}

	public static void SetSelectedHelicopter(StoreUIManager.StoreHeliType type)
	{
		PlayerPrefs.SetInt("SelectedHeli", (int)type);
	}

	/// <summary>
	/// The LITTLEBIRD is owned from the start.
	/// </summary>
	public static bool IsHeliBought(StoreUIManager.StoreHeliType type)
	{
		return type == StoreUIManager.StoreHeliType.LITTLEBIRD || PlayerPrefs.GetInt("HeliBought" + (int)type, 0) == 1;
	}

	public static void SetHeliBought(StoreUIManager.StoreHeliType type)
	{
		PlayerPrefs.SetInt("HeliBought" + (int)type, 1);
	}

	/// <summary>
	/// A helicopter flies with a cannon: the STARTER one when none is selected.
	/// </summary>
	public static void SelectAppropriateCannon()
	{
		if (GetSelectedCannon() == WorkshopUIManager.CannonType.NONE)
			PlayerPrefs.SetInt("SelectedCannon", (int)WorkshopUIManager.CannonType.STARTER);
	}

	public static WorkshopUIManager.RocketType GetSelectedRocket()
	{
		return (WorkshopUIManager.RocketType)PlayerPrefs.GetInt("SelectedRocket", (int)WorkshopUIManager.RocketType.NONE);
	}

	/// <summary>
	/// Each grade adds 30 attack: STARTER 30 up to MISSILE 150.
	/// </summary>
	public static float GetRocketAttack(WorkshopUIManager.RocketType type)
	{
		return type == WorkshopUIManager.RocketType.NONE ? 0 : ((int)type + 1) * 30;
	}

	public static WorkshopUIManager.CannonType GetSelectedCannon()
	{
		return (WorkshopUIManager.CannonType)PlayerPrefs.GetInt("SelectedCannon", (int)WorkshopUIManager.CannonType.NONE);
	}

	public static float GetCannonAttack(WorkshopUIManager.CannonType type)
	{
		return type == WorkshopUIManager.CannonType.NONE ? 0 : ((int)type + 1) * 30;
	}

	public static WorkshopUIManager.BombType GetSelectedBomb()
	{
		return (WorkshopUIManager.BombType)PlayerPrefs.GetInt("SelectedBomb", (int)WorkshopUIManager.BombType.NONE);
	}

	public static WorkshopUIManager.ExtraSlot GetExtraSlot(WorkshopUIManager.SlotType slot)
	{
		return (WorkshopUIManager.ExtraSlot)PlayerPrefs.GetInt("ExtraSlot" + (int)slot, (int)WorkshopUIManager.ExtraSlot.NONE);
	}

	public static int GetPlayerHealth()
	{
		return PlayerPrefs.GetInt("PlayerHealth", 100);
	}

	public static bool getOneTimeChopperOfferTried()
	{
		return PlayerPrefs.GetInt("OneTimeChopperOfferTried", 0) == 1;
	}

	public static void setOneTimeChopperOfferTried()
	{
		PlayerPrefs.SetInt("OneTimeChopperOfferTried", 1);
	}

	public static bool GetHasBeenThroughGamePlayTutorial()
	{
		return PlayerPrefs.GetInt("GamePlayTutorial", 0) == 1;
	}
}
