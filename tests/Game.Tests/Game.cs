using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, no saved data and the game's statics at their start.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected StringWriter log = new StringWriter();
	TextWriter console = Console.Out;

	protected GameTest()
	{
		World.Clear();
		PlayerPrefs.DeleteAll();
		Constant.IsSeaLevel = Constant.IS_BOSS_LEVEL = Constant.IsShowingPause = Constant.playWithOneTimeChopperOffer = false;
		Constant.SHEILD_INVETORY_COUNT = Constant.enemyDeathStreek = 0;
		Constant.CURRENT_LVL = 1;
		Constant.GAME_TIMESCALE = 1;
		Input.acceleration = Vector3.zero;
		Constants.AirStrikePressed = Constants.MissilePressed = Constants.RocketPressed = false;
		Scorecard.GetInstance().EnemiesKilled = 0;
		GAEventLogger.MainGameFlow = "";
		PlayServicesManager.Unlocked.Clear();
		TimerPreference.HeliBuy = TimerPreference.BombBuy = TimerPreference.MissleBuy = TimerPreference.MissleUpgrade =
			TimerPreference.CannonBuy = TimerPreference.CannonUpgrade = DateTime.UtcNow;
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected static void Run(float seconds, float frame = 0.02f)
	{
		for (float t = 0; t < seconds - 0.0001f; t += frame)
			World.Frame(frame);
	}

	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", got " + actual);
	}

	protected static void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	/// <summary>
	/// A saved player through the tutorial with the KAWASAKI, STARTER rockets and bombs, a bomb in
	/// the first extra slot and a rocket pod in the second, in a level that has run two frames, so the
	/// display rockets have started as they have in play.
	/// </summary>
	protected static Scenes.Level Level(int heli = 1)
	{
		Save("GamePlayTutorial", 1);
		Save("SelectedHeli", heli);
		Save("SelectedRocket", 0);
		Save("SelectedBomb", 0);
		Save("SelectedCannon", 0);
		Save("ExtraSlot0", (int)WorkshopUIManager.ExtraSlot.BOMB);
		Save("ExtraSlot1", (int)WorkshopUIManager.ExtraSlot.ROCKET);
		Scenes.Level l = Scenes.BuildLevel();
		Run(0.04f);
		return l;
	}
}
