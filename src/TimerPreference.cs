using UnityEngine;
using System;

/// <summary>
/// Readiness timers in UTC. The store and workshop cache the timers of what they show; the
/// helicopter timers are saved per helicopter.
/// </summary>
public class TimerPreference
{
	/// <summary>
	/// How long a bought helicopter takes to get ready.
	/// </summary>
	const int HELI_READY_MINUTES = 30;

	public static DateTime HeliBuy;
	public static DateTime BombBuy;
	public static DateTime MissleBuy;
	public static DateTime MissleUpgrade;
	public static DateTime CannonBuy;
	public static DateTime CannonUpgrade;

	static DateTime GetTimer(string key)
	{
		return new DateTime(long.Parse(PlayerPrefs.GetString(key, "0")), DateTimeKind.Utc);
	}

	public static DateTime GetHeliBuyTimer(int heli)
	{
		return GetTimer("HeliBuyTimer" + heli);
	}

	public static void SetHeliBuyTimer(int heli)
	{
		PlayerPrefs.SetString("HeliBuyTimer" + heli, DateTime.UtcNow.AddMinutes(HELI_READY_MINUTES).Ticks.ToString());
	}

	public static void ClearHeliBuyTimer(int heli)
	{
		PlayerPrefs.DeleteKey("HeliBuyTimer" + heli);
	}

	public static bool CanUseHeli(int heli)
	{
		return GetHeliBuyTimer(heli) <= DateTime.UtcNow;
	}

	public static bool CanUseMissle(int missle)
	{
		return GetTimer("MissleBuyTimer" + missle) <= DateTime.UtcNow;
	}

	public static bool CanUseCannon(int cannon)
	{
		return GetTimer("CannonBuyTimer" + cannon) <= DateTime.UtcNow;
	}
}
