/*
 * Drives the hangar store and its top bar through a built hangar scene and checks prices, gold,
 * purchase timers and which buttons and highlights show. Each fact starts from values written with
 * Save or PlayerPrefs and goes through Hangar, which builds the scene, runs one frame and opens
 * the store screen. The store is driven either by direct calls or by SendMessage, which reaches
 * the same handlers the buttons use. Results are read back from PlayerPreferenceManager,
 * TimerPreference, the logged output and the active state of UI objects.
 */
using System;
using UnityEngine;
using Xunit;
using Heli = StoreUIManager.StoreHeliType;

public class HangarTests : GameTest
{
	/// <summary>
	/// Level and gold must be saved before BuildHangar so the store reads them at start-up. The
	/// single frame lets start-up code run before the store is shown.
	/// </summary>
	Scenes.Hangar Hangar(int level, int gold, bool promo = false)
	{
		Save("Level", level);
		Save("Gold", gold);
		// Puts the promo timer one hour ahead, in ticks, so the promo is still running while the
		// test runs.
		if (promo)
			PlayerPrefs.SetString("PromoTimer", DateTime.Now.AddHours(1).Ticks.ToString());
		Scenes.Hangar h = Scenes.BuildHangar();
		World.Frame(0.02f);
		h.ui.gameObject.SendMessage("ShowScreen", h.store);
		return h;
	}

	[Fact]
	public void BuyingTheHindWith600GoldLeaves100AndShowsRush()
	{
		// With the Hind at 500, 600 gold leaves 100. The bought Hind cannot be used until its
		// timer ends, so Rush shows and Select does not.
		Scenes.Hangar h = Hangar(6, 600);
		h.store.SelectHeli(Heli.HIND);
		h.store.gameObject.SendMessage("Buy");
		Assert.Equal(100, PlayerPreferenceManager.GetGold());
		Assert.True(PlayerPreferenceManager.IsHeliBought(Heli.HIND));
		Assert.False(TimerPreference.CanUseHeli((int)Heli.HIND));
		Assert.True(h.store.BuyRushButton.activeSelf);
		Assert.False(h.store.SelectButton.activeSelf);
		Assert.Equal("100", h.topbar.Coin.text);
	}

	[Fact]
	public void StoreOpensOnTheSavedSelectionWithItsStatsAndHighlight()
	{
		Save("SelectedHeli", (int)Heli.HIND);
		Scenes.Hangar h = Hangar(6, 0);
		StoreUIManager s = h.store;
		Assert.Equal(Heli.HIND, s.SelectedHeli);
		// Health, strafing, cannon, rocket pods, extra slots and price of the saved Hind.
		Assert.Equal(new[] { "5000", "Medium", "1", "4", "2", "500" }, new[] { s.HealthValue.text, s.Strafing.text, s.Cannon.text, s.RocketPods.text, s.ExtraSlots.text, s.Price.text });
		Assert.True(s.Hind.activeSelf && s.Hind1.activeSelf && s.Apache0.activeSelf && s.Kawasake0.activeSelf);
		Assert.False(s.Apache.activeSelf || s.Hind0.activeSelf || s.Kawasake1.activeSelf);
		Assert.True(s.BuyButton.activeSelf);
		Assert.Equal("HIND", GAEventLogger.MainGameFlow);
		// The Little Bird shows no price and Select, so at this point it counts as owned.
		s.SelectHeli(Heli.LITTLEBIRD);
		Assert.Equal("N/A", s.Price.text);
		Assert.True(s.SelectButton.activeSelf);
		Assert.False(s.BuyButton.activeSelf || s.BuyRushButton.activeSelf);
	}

	[Fact]
	public void LevelGateShowsItsMessageWithoutTicker()
	{
		Scenes.Hangar h = Hangar(6, 0);
		h.store.SelectHeli(Heli.HIND);
		h.store.gameObject.SendMessage("Buy");
		// After the Hind is bought at level 6, the Apache is still locked by level, and neither a
		// countdown nor any buy or select button shows.
		h.store.SelectHeli(Heli.APACHE);
		Assert.Equal("MUST BE AT LEVEL 10 OR ABOVE", h.store.ProblemStatement.text);
		Assert.Equal("", h.ticker.text);
		Assert.False(h.store.BuyButton.activeSelf || h.store.BuyRushButton.activeSelf || h.store.SelectButton.activeSelf);
	}

	[Fact]
	public void ShortfallRequestsExactlyTheMissingGoldAndStaysUnpaid()
	{
		// The Hind costs 500, so 320 gold falls 180 short. The request is logged as unpaid, and
		// gold and ownership stay unchanged.
		Scenes.Hangar h = Hangar(6, 320);
		h.store.SelectHeli(Heli.HIND);
		h.store.Buy();
		Assert.Contains("purchase of 180 GOLD requested: unpaid", log.ToString());
		Assert.Equal(320, PlayerPreferenceManager.GetGold());
		Assert.False(PlayerPreferenceManager.IsHeliBought(Heli.HIND));
		Assert.Equal("LITTLEBIRD:HIND:Fail:IAPStore", GAEventLogger.MainGameFlow);
	}

	[Fact]
	public void PromoHalvesTheKawasakiUntilItIsBought()
	{
		// Level 2 with 30 gold and a running promo, so the promo button shows.
		Scenes.Hangar h = Hangar(2, 30, true);
		Assert.True(h.ui.PromoButton.activeSelf);
		h.store.SelectHeli(Heli.HIND);
		Assert.True(h.store.PriceDiscountSticker1.activeSelf);
		Assert.False(h.store.PriceDiscountSticker.activeSelf);
		// The shown price of 50 is the halved Kawasaki price; the select test below pays 100 for
		// it without a promo.
		h.store.SelectHeli(Heli.KAWASAKI);
		Assert.Equal("50", h.store.Price.text);
		Assert.True(h.store.PriceDiscountSticker.activeSelf);
		// 30 gold against 50 requests the missing 20; adding 30 makes 60, and the second buy
		// leaves 10 and removes the promo marks.
		h.store.Buy();
		Assert.Contains("purchase of 20 GOLD", log.ToString());
		PreferenceManager.addCoins(30);
		h.store.Buy();
		Assert.Equal(10, PlayerPreferenceManager.GetGold());
		Assert.False(h.store.PriceDiscountSticker.activeSelf || h.store.PriceDiscountSticker1.activeSelf || h.ui.PromoButton.activeSelf);
	}

	[Fact]
	public void BuyingAllFourUnlocksTheAchievement()
	{
		// Kawasaki 100 plus Hind 500 leaves 750 for the Apache, which brings the asserted gold to
		// 0. The achievement is only unlocked once the last helicopter is bought.
		Scenes.Hangar h = Hangar(10, 1350);
		foreach (Heli heli in new[] { Heli.KAWASAKI, Heli.HIND })
		{
			h.store.SelectHeli(heli);
			h.store.Buy();
		}
		Assert.Empty(PlayServicesManager.Unlocked);
		h.store.SelectHeli(Heli.APACHE);
		h.store.Buy();
		Assert.Equal(new[] { "ACHIEVEMENT_ID_BUY_ALL_HELICOPTERS" }, PlayServicesManager.Unlocked);
		Assert.Equal(0, PlayerPreferenceManager.GetGold());
	}

	[Fact]
	public void RushCostsTheRoundedUpMinutesOverPerGoldTime()
	{
		// 102 gold minus the Kawasaki's 100 leaves 2 gold, one short of the 3 gold rush cost.
		Scenes.Hangar h = Hangar(2, 102);
		h.store.SelectHeli(Heli.KAWASAKI);
		h.store.Buy();
		// Gives the rush cost label and the countdown time to update.
		Run(0.1f);
		Assert.Equal("3", h.heliRushCost.GetComponentInChildren<TextMesh>().text);
		Assert.Equal("30:00", h.ticker.text);
		// With only 2 gold, this rush takes the gold but leaves the timer running, so the Rush
		// button stays. After one more coin, the second rush empties the gold and frees the
		// helicopter.
		h.store.gameObject.SendMessage("OnHeliRush");
		Assert.Equal(2, PlayerPreferenceManager.GetGold());
		Assert.False(TimerPreference.CanUseHeli((int)Heli.KAWASAKI));
		Assert.True(h.store.BuyRushButton.activeSelf);
		PreferenceManager.addCoins(1);
		h.store.gameObject.SendMessage("OnHeliRush");
		Assert.Equal(0, PlayerPreferenceManager.GetGold());
		Assert.True(TimerPreference.CanUseHeli((int)Heli.KAWASAKI));
		Assert.True(h.store.SelectButton.activeSelf);
	}

	[Fact]
	public void SelectSavesTheHelicopterAndItsCannonAndGoesToTheMainMenu()
	{
		Scenes.Hangar h = Hangar(2, 100);
		h.store.SelectHeli(Heli.KAWASAKI);
		h.store.Buy();
		// Select saves the Kawasaki with the starter cannon and leaves the store for the main
		// menu.
		h.store.gameObject.SendMessage("Select");
		Assert.Equal(Heli.KAWASAKI, PlayerPreferenceManager.GetSelectedHelicopter());
		Assert.Equal(WorkshopUIManager.CannonType.STARTER, PlayerPreferenceManager.GetSelectedCannon());
		Assert.False(h.store.gameObject.activeSelf);
		Assert.True(h.mainMenu.gameObject.activeSelf);
	}

	[Fact]
	public void TopbarFollowsTheSavedValuesAndLevelsUpOnAFullBar()
	{
		// Builds the scene directly, without opening the store. No gold is saved, so the coin
		// label reads 0.
		Save("Level", 3);
		Save("Cash", 40);
		Save("XP", 150);
		PlayerPrefs.SetFloat("Fuel", 50);
		Scenes.Hangar h = Scenes.BuildHangar();
		Run(1);
		TopbarUIManager t = h.topbar;
		Assert.Equal(new[] { "3", "0", "40" }, new[] { t.Level.text, t.Coin.text, t.Cash.text });
		// 150 XP shows as a half-full bar at level 3, and 50 fuel shows as a half-full energy bar.
		Assert.Equal(0.5f, t.LevelBar.transform.localScale.x, 3);
		Assert.Equal(0.5f, t.EnergyBar.transform.localScale.x, 3);
		PreferenceManager.addCoins(7);
		PreferenceManager.addCash(5);
		PlayerPrefs.SetFloat("Fuel", 25);
		// One frame is enough for the top bar to pick up changed coins, cash and fuel.
		World.Frame(0.02f);
		Assert.Equal(new[] { "7", "45" }, new[] { t.Coin.text, t.Cash.text });
		Assert.Equal(0.25f, t.EnergyBar.transform.localScale.x, 3);
		// 300 XP fills the level 3 bar, so OnAppear moves the level to 4 and empties the bar.
		Save("XP", 300);
		t.OnAppear();
		Run(1);
		Assert.Equal("4", t.Level.text);
		Assert.Equal(0, t.LevelBar.transform.localScale.x, 3);
		// While disabled, the bar stops refreshing, so the coin label keeps showing 7.
		t.enabled = false;
		PreferenceManager.addCoins(1);
		Assert.Equal("7", t.Coin.text);
	}

	[Fact]
	public void RushLabelsShowTheMinutesOfTheRightTimer()
	{
		Scenes.Hangar h = Hangar(2, 0);
		// Makes one rush cost label for each of the four CostUpdate types; each label is a
		// RushValue child.
		TextMesh[] labels = new TextMesh[4];
		for (int i = 0; i < 4; i++)
		{
			CostUpdate c = Scenes.Make("Cost" + i, h.store.gameObject).AddComponent<CostUpdate>();
			c._Type = (CostUpdate.ButtonType)i;
			labels[i] = Scenes.Make("RushValue", c.gameObject).AddComponent<TextMesh>();
		}
		// Each timer gets its own length. The expected labels fit rounding the minutes up to tens:
		// 25 gives 3, 5 gives 1, 31 gives 4 and 45 gives 5.
		TimerPreference.HeliBuy = DateTime.UtcNow.AddMinutes(25);
		TimerPreference.BombBuy = DateTime.UtcNow.AddMinutes(5);
		TimerPreference.CannonUpgrade = DateTime.UtcNow.AddMinutes(31);
		TimerPreference.MissleBuy = DateTime.UtcNow.AddMinutes(45);
		TimerPreference.MissleUpgrade = DateTime.UtcNow.AddMinutes(55);
		// With the advanced rocket selected, the fourth label reads MissleBuyTimer2 (45 minutes).
		// Once that key is deleted, it falls back to MissleUpgrade (55 minutes) and shows 6.
		h.workshop._SelectedMissle = WorkshopUIManager.RocketType.ADVANCED;
		PlayerPrefs.SetString("MissleBuyTimer2", DateTime.UtcNow.AddMinutes(45).Ticks.ToString());
		Run(0.04f);
		Assert.Equal(new[] { "3", "1", "4", "5" }, Array.ConvertAll(labels, l => l.text));
		PlayerPrefs.DeleteKey("MissleBuyTimer2");
		World.Frame(0.02f);
		Assert.Equal("6", labels[3].text);
	}

	[Fact]
	public void ScreensShowOneAtATimeAndPauseScreensHoldTheGame()
	{
		Scenes.Hangar h = Hangar(2, 0);
		Assert.False(h.mainMenu.gameObject.activeSelf);
		// The pause screen starts inactive, and PauseCallbacks makes showing it hold the game.
		UIManagerComponent pause = Scenes.Make("Pause", null, false).AddComponent<UIManagerComponent>();
		pause.gameObject.AddComponent<PauseCallbacks>();
		// Shows that the time scale follows GAME_TIMESCALE, here 0.5, while the pause screen is
		// up.
		Constant.GAME_TIMESCALE = 0.5f;
		h.ui.ShowScreen(pause);
		Assert.False(h.store.gameObject.activeSelf);
		Assert.True(Constant.IsShowingPause);
		Assert.Equal(0.5f, Time.timeScale);
		// Going to the main menu hides the pause screen and clears the pause flag.
		h.ui.GotoMainMenu();
		Assert.False(Constant.IsShowingPause || pause.gameObject.activeSelf);
		Assert.True(h.mainMenu.gameObject.activeSelf);
	}
}
