/*
 * Checks the in-level HUD: held fire buttons, clip reloads and cooldown bars for cannon, rockets,
 * missile and airstrike, camera movement, tilt steering after the tap to play, and start-up work
 * that must run once. Each fact builds a level and then drives the HUD through SendMessage or
 * direct calls. Flying counts the shots in the air, and Run advances time.
 */
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	/// <summary>
	/// Counts only player bullets whose collider is enabled, split into rockets or plain bullets.
	/// </summary>
	static int Flying(bool rockets)
	{
		int n = 0;
		foreach (Object o in Object.FindObjectsOfType(typeof(PlayerBullet)))
			if (((PlayerBullet)o).isRocket == rockets && ((PlayerBullet)o).isPlayerBullet && ((PlayerBullet)o).collider.enabled)
				n++;
		return n;
	}

	[Fact]
	public void HeldFireShootsABulletEachRateOfFireAndReloadsAnEmptyClip()
	{
		Scenes.Level l = Level();
		Copter3DHUDHandler hud = l.hud;
		// Holding fire shoots at once and then every third of a second or so: 1.01 s gives 3
		// shots, 7 of 10 left, and a bar of 0.7.
		hud.gameObject.SendMessage("FireBulletsStart");
		Run(1.01f);
		Assert.Equal(7, hud.bulletCannon.currentCount);
		Assert.Equal(3, Flying(false));
		Assert.Equal(0.7f, hud.CannonLoadBar.Value, 3);
		// By 3.51 s all 10 rounds are fired and the clip is empty.
		Run(2.5f);
		Assert.Equal(0, hud.bulletCannon.currentCount);
		Assert.Equal(10, Flying(false));
		// While reloading, nothing more is fired, and the bar is about half full 1.2 s later.
		Run(1.2f);
		Assert.Equal(10, Flying(false));
		float bar = hud.bulletBase.GetChild(0).GetComponent<tk2dUIProgressBar>().Value;
		Assert.InRange(bar, 0.4f, 0.6f);
		// Once reloaded, held fire starts shooting again. After FireBulletsStop, the count stays
		// fixed.
		Run(1.8f);
		Assert.True(hud.bulletCannon.currentCount < 10 && Flying(false) > 10);
		hud.gameObject.SendMessage("FireBulletsStop");
		int shot = Flying(false);
		Run(1);
		Assert.Equal(shot, Flying(false));
	}

	[Theory]
	[InlineData(WorkshopUIManager.RocketType.EXPERT, 40)]
	[InlineData(WorkshopUIManager.RocketType.NONE, 20)]
	public void RocketClipFollowsTheSelectedRocket(WorkshopUIManager.RocketType rocket, int clip)
	{
		// The rocket type must be saved before the level is built, because the clip size is read
		// at start-up.
		Save("SelectedRocket", (int)rocket);
		Scenes.BuildLevel();
		World.Frame(0.02f);
		Assert.Equal(clip, Object.FindObjectOfType<Copter3DHUDHandler>().rocketCannon.clipSize);
	}

	[Fact]
	public void RocketsFireOneSalvoOfTheEquippedPodsPerRateOfFireRocket()
	{
		Scenes.Level l = Level();
		Copter3DHUDHandler hud = l.hud;
		// One press fires a salvo of 3 rockets, one from each equipped pod, and marks the rocket
		// tutorial as done.
		hud.gameObject.SendMessage("FireRocketsStart");
		Run(1.1f);
		Assert.Equal(3, Flying(true));
		Assert.Equal(24, hud.rocketCannon.currentCount);
		Assert.True(Constants.RocketPressed);
		Assert.Equal(1, PreferenceManager.GetRocketTutorial());
		// At 3.6 s the next salvo is still loading, with the bar near half. By 7.1 s a second
		// salvo of 3 has gone.
		Run(2.5f);
		Assert.Equal(3, Flying(true));
		Assert.InRange(hud.RocketloadBar.Value, 0.45f, 0.55f);
		Run(3.5f);
		Assert.Equal(6, Flying(true));
	}

	[Fact]
	public void MissileFiresOncePerPressThenCoolsDown()
	{
		Scenes.Level l = Level();
		Copter3DHUDHandler hud = l.hud;
		// Press and release fires a single missile.
		hud.gameObject.SendMessage("FireMissileStart");
		Run(0.2f);
		hud.gameObject.SendMessage("FireMissileStop");
		Assert.Equal(1, Flying(true));
		Assert.Equal(1, PreferenceManager.GetMissileTutorial());
		Assert.True(Constants.MissilePressed);
		// At 4.4 s into the cooldown, pressing fires nothing and the bar reads about 0.43. After a
		// further 6 s, a second missile fires.
		Run(4);
		hud.gameObject.SendMessage("FireMissileStart");
		Run(0.2f);
		Assert.Equal(1, Flying(true));
		Assert.InRange(hud.MissileloadBar.Value, 0.4f, 0.46f);
		hud.gameObject.SendMessage("FireMissileStop");
		Run(6);
		hud.gameObject.SendMessage("FireMissileStart");
		Run(0.2f);
		Assert.Equal(2, Flying(true));
	}

	[Fact]
	public void AirstrikeDropsThePlayersBombThenCoolsDown()
	{
		Scenes.Level l = Level();
		// The airstrike spends the player's only bomb and spawns one BombScript.
		l.hud.AircraftButton();
		Assert.Equal(0, l.player.getBombCount());
		Assert.Single(GameObject.FindObjectsOfType(typeof(BombScript)));
		Assert.True(Constants.AirStrikePressed);
		Assert.Equal(1, PreferenceManager.GetAirStrikeTutorial());
		// After a refill and 7.5 s, the bar is at half, and pressing keeps the bomb. After another
		// 7.6 s, pressing drops it.
		l.player.RefillBombs();
		Run(7.5f);
		Assert.InRange(l.hud.AirCraftreloadBar.Value, 0.49f, 0.51f);
		l.hud.AircraftButton();
		Assert.Equal(1, l.player.getBombCount());
		Run(7.6f);
		l.hud.AircraftButton();
		Assert.Equal(0, l.player.getBombCount());
	}

	[Fact]
	public void CameraMovesAlongZWhileAButtonIsDown()
	{
		Scenes.Level l = Level();
		// Speed is in units per second: 1 s forward gives z 10, and 0.5 s back returns to 5.
		l.hud.speed = 10;
		l.hud.gameObject.SendMessage("OnForwardDown");
		Run(1);
		Assert.Equal(10, l.cameraRig.transform.position.z, 2);
		l.hud.gameObject.SendMessage("OnBackwardDown");
		Run(0.5f);
		Assert.Equal(5, l.cameraRig.transform.position.z, 2);
		// OnButtonUp stops the motion, so z stays at 5.
		l.hud.gameObject.SendMessage("OnButtonUp");
		Run(0.5f);
		Assert.Equal(5, l.cameraRig.transform.position.z, 2);
	}

	[Fact]
	public void TapToPlayTakesTheTiltAsLevelAndThenSteersWithinLimits()
	{
		Scenes.Level l = Level();
		// Before recalibrate, the tilt does not move the player and the radar stays hidden.
		Input.acceleration = new Vector3(0.5f, 0.5f, -1);
		Run(0.5f);
		Near(new Vector3(0, 0, -10), l.player.transform.position);
		Assert.False(l.hud.radar.gameObject.activeSelf);
		// Recalibrate starts the level and takes the current tilt as level, so the player stays
		// put right after.
		l.hud.recalibrate();
		Assert.True(l.cameraRig.LevelStarted);
		Assert.False(l.hud.TapToPlay.activeSelf);
		Assert.True(l.hud.radar.gameObject.activeSelf);
		Run(0.5f);
		Near(new Vector3(0, 0, -10), l.player.transform.position);
		// A tilt change of 0.1 and -0.2 moves the player by 10 and -20. A much larger tilt is
		// clamped at 50 and -30.
		Input.acceleration = new Vector3(0.6f, 0.3f, -1);
		Run(1);
		Near(new Vector3(10, -20, -10), l.player.transform.position);
		Input.acceleration = new Vector3(5, -5, -1);
		Run(1);
		Near(new Vector3(50, -30, -10), l.player.transform.position);
	}

	[Fact]
	public void ReenabledHudRunsEachLoopOnce()
	{
		Scenes.Level l = Level();
		// Turning the HUD off and on must not start its loops a second time. The fire rate, the
		// play count and the ad and cross-promotion requests show each ran once.
		l.hud.gameObject.SetActive(false);
		l.hud.gameObject.SetActive(true);
		l.hud.gameObject.SendMessage("FireBulletsStart");
		Run(1.01f);
		Assert.Equal(7, l.hud.bulletCannon.currentCount);
		Assert.Equal(1, PreferenceManager.NumberOfTimesGameIsPlayed);
		Assert.Contains("AdManager: interstitial requested", log.ToString());
		Assert.Contains("cross-promotion requested for level 1", log.ToString());
	}
}
