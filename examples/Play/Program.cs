/*
 * Drives the game from Main with no player input. It writes PlayerPrefs as a saved game and builds
 * the hangar with Scenes. It then sends the store the messages its buttons would, and afterwards
 * builds a level and sends the HUD tilt and fire messages. Run advances the frame loop in fixed
 * steps after each action. Step then logs one summary line from Store or Level, so each state line
 * reflects the frames that ran before it.
 */
using UnityEngine;

/// <summary>
/// Plays the hangar and a level as a player would: the engine's part is done by the stand-in's
/// loop, the player's by button messages. What the game logs is printed, then one line of state
/// after each step.
/// </summary>
public static class Program
{
	/// <summary>
	/// Fixed frame time: Run(1) is 30 frames and Run(FRAME) is one.
	/// </summary>
	const float FRAME = 1 / 30f;

	static void Run(float seconds)
	{
		// The small margin absorbs float drift from adding 1/30 again and again, so Run(1) stops
		// after 30 frames rather than 31 and Run(FRAME * 2) runs two; a zero or negative duration
		// runs none.
		for (float t = 0; t < seconds - 0.0001f; t += FRAME)
			World.Frame(FRAME);
	}

	static void Step(string what, string state)
	{
		Debug.Log("== " + what + ": " + state);
	}

	static string Store(Scenes.Hangar h)
	{
		StoreUIManager s = h.store;
		return string.Format("gold {0}, {1} price {2}, buy {3}, rush {4} ({5} gold, {6}), select {7}, problem '{8}', store shown {9}",
			h.topbar.Coin.text, s.SelectedHeli, s.Price.text, s.BuyButton.activeSelf, s.BuyRushButton.activeSelf,
			s.BuyRushButton.GetComponentInChildren<TextMesh>().text, h.ticker.text, s.SelectButton.activeSelf,
			s.ProblemStatement.gameObject.activeSelf ? s.ProblemStatement.text : "", s.gameObject.activeSelf);
	}

	static string Level(Scenes.Level l)
	{
		Copter3DHUDHandler hud = l.hud;
		// Bullets flying counts every active PlayerBullet, enemy bullets included;
		// FindObjectsOfType skips the prefabs under the inactive Prefabs holder.
		return string.Format("player at {0}, health {1}, bullets {2}/{3}, rockets {4}/{5}, missile bar {6:F2}, airstrike bar {7:F2}, bombs left {8}, bullets flying {9}, camera z {10:F1}, enemies killed {11}/{12}",
			l.player.transform.position, l.playerHealth.getCurrentHealth(), hud.bulletCannon.currentCount, hud.bulletCannon.clipSize,
			hud.rocketCannon.currentCount, hud.rocketCannon.clipSize, hud.MissileloadBar.Value, hud.AirCraftreloadBar.Value,
			l.player.getBombCount(), Object.FindObjectsOfType(typeof(PlayerBullet)).Length, l.cameraRig.transform.position.z,
			Scorecard.GetInstance().EnemiesKilled, Scorecard.GetInstance().TotalEnemies);
	}

	public static void Main()
	{
		// A saved player at level 2, through the tutorial, with 60 gold and a workshop set-up.
		PlayerPrefs.SetInt("Level", 2);
		PlayerPrefs.SetInt("Gold", 60);
		PlayerPrefs.SetInt("Cash", 500);
		// With Level 2 this puts GetPercentageLevelUpBar at 120 / (2 * 100) = 0.6.
		PlayerPrefs.SetInt("XP", 120);
		// Only the value 1 counts as having been through the tutorial.
		PlayerPrefs.SetInt("GamePlayTutorial", 1);
		PlayerPrefs.SetInt("SelectedRocket", (int)WorkshopUIManager.RocketType.STARTER);
		PlayerPrefs.SetInt("SelectedBomb", (int)WorkshopUIManager.BombType.STARTER);
		// GetExtraSlot reads these keys as "ExtraSlot" plus the slot type's number.
		PlayerPrefs.SetInt("ExtraSlot0", (int)WorkshopUIManager.ExtraSlot.BOMB);
		PlayerPrefs.SetInt("ExtraSlot1", (int)WorkshopUIManager.ExtraSlot.ROCKET);

		Scenes.Hangar h = Scenes.BuildHangar();
		Run(1);
		h.ui.gameObject.SendMessage("ShowScreen", h.store);
		Run(FRAME);
		Step("hangar opens the store", Store(h) + ", level " + h.topbar.Level.text + ", cash " + h.topbar.Cash.text);

		h.store.SelectHeli(StoreUIManager.StoreHeliType.KAWASAKI);
		// SendMessage calls Buy on every component of the store's object, as its button would.
		h.store.gameObject.SendMessage("Buy");
		Run(FRAME);
		Step("buy the KAWASAKI with 60 gold", Store(h));

		PreferenceManager.addCoins(100);
		h.store.gameObject.SendMessage("Buy");
		Run(1);
		Step("earn 100 gold and buy it", Store(h) + ", owned " + PlayerPreferenceManager.IsHeliBought(StoreUIManager.StoreHeliType.KAWASAKI));

		h.store.gameObject.SendMessage("OnHeliRush");
		Run(FRAME);
		Step("rush it", Store(h));

		h.store.gameObject.SendMessage("Select");
		Run(FRAME);
		Step("select it", "saved " + PlayerPreferenceManager.GetSelectedHelicopter() + ", store shown " + h.store.gameObject.activeSelf + ", main menu shown " + h.mainMenu.gameObject.activeSelf);

		World.Clear();
		Scenes.Level l = Scenes.BuildLevel();
		Run(1);
		Step("level loads", Level(l));

		// Steering takes acceleration minus the rig's neutral tilt, times sensitivity 100 and the
		// frame time: against this first reading, (0.4, 0.1) minus (0.1, -0.2) gives 0.3 * 100 /
		// 30 = 1 unit per frame on x and y once the level has started.
		Input.acceleration = new Vector3(0.1f, -0.2f, -1);
		l.hud.recalibrate();
		Input.acceleration = new Vector3(0.4f, 0.1f, -1);
		Run(1);
		Step("tap to play, then tilt right and up", Level(l));

		l.hud.gameObject.SendMessage("FireBulletsStart");
		Run(2);
		l.hud.gameObject.SendMessage("FireBulletsStop");
		Step("hold fire for two seconds", Level(l));

		l.hud.gameObject.SendMessage("FireRocketsStart");
		Run(FRAME * 2);
		l.hud.gameObject.SendMessage("FireRocketsStop");
		Run(1);
		Step("press rocket", Level(l));

		l.hud.gameObject.SendMessage("FireMissileStart");
		Run(FRAME * 4);
		l.hud.gameObject.SendMessage("FireMissileStop");
		Run(1);
		Step("press missile", Level(l));

		l.hud.AircraftButton();
		Run(FRAME * 4);
		l.hud.gameObject.SendMessage("FireAirstrikeStop");
		Run(1);
		Step("press airstrike", Level(l));
	}
}
