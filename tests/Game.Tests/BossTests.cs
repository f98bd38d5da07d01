/*
 * Boss-level tests build the level with Scenes, step it with World.Frame and Run, and check the
 * order of the fight. Tanks and turrets wake two at a time, and the boss stays unhittable until
 * the turrets fall. The boss's death then shows the win screen. Kill replaces player fire by
 * feeding bullets straight into an enemy's trigger, and the later tests cover the bomb, shields,
 * the carrier, timers and level tables.
 */
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
	static void Kill(HealthController enemy, PlayerBullet bullet)
	{
		// Loops until health is zero or below, so callers only pass enemies that take damage at
		// that point. Each pooled bullet carries 20 damage, so a 500-health boss takes 25 hits.
		while (enemy.health > 0)
		{
			PlayerBullet b = ObjectPool.Spawn(bullet, Vector3.zero);
			b.DAMAGE = 20;
			enemy.OnTriggerEnter(b.collider);
		}
	}

	[Fact]
	public void TanksThenTurretsComeInPairsThenTheBossOpensAndItsDeathWinsTheLevel()
	{
		Scenes.Level l = Scenes.BuildLevel();
		HealthController[] tanks = l.tanks, turrets = l.turrets;
		// A single 0.1 s frame wakes the first pair with AI, aim, collider and arrow, while the
		// third tank waits.
		World.Frame(0.1f);
		Assert.True(tanks[0].GetComponentInChildren<AIController>().enable && tanks[1].GetComponentInChildren<LookAtScript>().enable);
		Assert.True(tanks[1].GetComponent<BoxCollider>().enabled && tanks[0].transform.FindChild("Arrow").gameObject.activeSelf);
		Assert.False(tanks[2].GetComponentInChildren<AIController>().enable);
		// After 5 s tank 0 sits at (-40,-20,250) facing backward, and 5.3 s more brings the pair
		// to z 150 at x -20 and 20.
		Run(5);
		Near(new Vector3(-40, -20, 250), tanks[0].transform.position);
		Near(Vector3.back, tanks[0].transform.forward, 0.2f);
		Run(5.3f);
		Near(new Vector3(-20, -20, 150), tanks[0].transform.position);
		Near(new Vector3(20, -20, 150), tanks[1].transform.position);
		Kill(tanks[0], l.bulletPrefab);
		World.Frame(0.1f);
		// One death leaves tanks[2] idle, so the next pair starts only when both of the current
		// pair are gone.
		Assert.False(tanks[2].GetComponentInChildren<AIController>().enable);
		Kill(tanks[1], l.bulletPrefab);
		World.Frame(0.1f);
		Assert.True(tanks[2].GetComponentInChildren<AIController>().enable && tanks[3].GetComponentInChildren<AIController>().enable);
		Assert.True(turrets[0].GetComponent<BoxCollider>().enabled && turrets[1].GetComponentInChildren<AIController>().enable);
		Assert.False(turrets[2].GetComponentInChildren<AIController>().enable);
		Kill(turrets[0], l.bulletPrefab);
		Kill(turrets[1], l.bulletPrefab);
		World.Frame(0.1f);
		// With both front turrets dead the boss is still shielded, and 53 frames of 0.1 s later it
		// is open with the last turret and the boss guns active.
		Assert.True(l.boss.noHit);
		Run(5.3f, 0.1f);
		Assert.True(turrets[3].GetComponentInChildren<AIController>().enable);
		Assert.False(l.boss.noHit);
		Assert.True(l.bossFight.bossGuns[0].GetComponentInChildren<AIController>().enable);
		Kill(l.boss, l.bulletPrefab);
		Run(2.1f);
		Assert.True(l.root.LevelCompleteScreen.activeSelf && l.root.isWon);
	}

	[Fact]
	public void AnOddTankLeavesTheFightGoingOn()
	{
		Scenes.Level l = Scenes.BuildLevel();
		HealthController[] tanks = l.tanks;
		// Three tanks leave the last one without a partner, yet it must wake once the first two
		// die, and 55 frames after its death the log must hold no exception.
		l.bossFight.tanks = new[] { tanks[0].gameObject, tanks[1].gameObject, tanks[2].gameObject };
		Run(5.3f, 0.1f);
		Kill(tanks[0], l.bulletPrefab);
		Kill(tanks[1], l.bulletPrefab);
		World.Frame(0.1f);
		Assert.True(tanks[2].GetComponentInChildren<AIController>().enable);
		Kill(tanks[2], l.bulletPrefab);
		Run(5.5f, 0.1f);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void AKilledEnemyStopsFiringAndIsNoLongerATarget()
	{
		Scenes.Level l = Level();
		Kill(l.tanks[0], l.bulletPrefab);
		Kill(l.tanks[1], l.bulletPrefab);
		Run(4.5f);
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(PlayerBullet)), b => !((PlayerBullet)b).isPlayerBullet);
		Assert.DoesNotContain(l.tanks[0].gameObject, GameObject.FindGameObjectsWithTag("enemy"));
		Assert.False(l.tanks[1].collider.enabled);
	}

	[Fact]
	public void TheAirstrikesBombHurtsEveryEnemyABulletCouldHitThenGoesAway()
	{
		Scenes.Level l = Level();
		l.hud.AircraftButton();
		// Tank 0 still has 30 after 0.9 s, so the bomb lands between 0.9 and 1.1 s. It takes 50
		// from each of the first two tanks (30 to -20) and counts two kills, while the rest keep
		// their health.
		Run(0.9f);
		Assert.Equal(30, l.tanks[0].health);
		Run(0.2f);
		Assert.Equal(new[] { -20f, -20f, 30f, 30f, 500f }, new[] { l.tanks[0].health, l.tanks[1].health, l.tanks[2].health, l.turrets[0].health, l.boss.health });
		Assert.Equal(2, Scorecard.GetInstance().EnemiesKilled);
		Assert.Empty(Object.FindObjectsOfType(typeof(BombScript)));
		Assert.Null(GameObject.Find("BombSTARTER(Clone)"));
	}

	[Fact]
	public void AHitOnAShieldedEnemyLeavesItsHealth()
	{
		Scenes.Level l = Level();
		PlayerBullet b = ObjectPool.Spawn(l.bulletPrefab, Vector3.zero);
		// The boss starts shielded, so the bullet is still recycled but health and the kill count
		// stay put.
		l.boss.OnTriggerEnter(b.collider);
		Assert.Equal(500, l.boss.health);
		Assert.False(b.gameObject.activeSelf);
		Assert.Equal(0, Scorecard.GetInstance().EnemiesKilled);
	}

	[Fact]
	public void TheCarrierTurnsToAChildTargetMovesThereAndPicksAgain()
	{
		Scenes.Level l = Scenes.BuildLevel();
		Transform carrier = l.carrier.transform;
		// A huge first frame and 1000 s steps let the carrier finish turning. Its heading scaled
		// to z 400 must land on x -100, 0 or 100, and later steps must carry it there.
		World.Frame(10000);
		Run(10000, 1000);
		Vector3 target = carrier.forward * 400 / carrier.forward.z;
		Assert.Equal(400, target.z, 1);
		Assert.Contains(System.Math.Round(target.x), new double[] { -100, 0, 100 });
		Run(50000, 1000);
		Near(new Vector3(target.x, 0, 400), carrier.position, 0.5f);
	}

	[Fact]
	public void ExplosionUprightObjectsAndTheCountdown()
	{
		Scenes.Level l = Level();
		l.boss.GetComponent<BossExplosion>().Explode();
		Assert.True(l.boss.GetComponent<BossExplosion>().Explosion.activeSelf);
		GameObject upright = Scenes.Make("Label", l.player.gameObject);
		upright.AddComponent<pointToCamera>();
		l.player.transform.rotation = Quaternion.Euler(20, 30, 40);
		World.Frame(0.02f);
		Near(Vector3.up, upright.transform.up);
		CustomTimerScript timer = Scenes.Make("Timer").AddComponent<CustomTimerScript>();
		// The time scale is zero, yet 2 s of frames bring the timer to 8, and a stopped timer
		// stays at 8.
		Time.timeScale = 0;
		timer.startTimer();
		Run(2);
		Assert.Equal(8, timer.time, 2);
		timer.stopTimer();
		Run(1);
		Assert.Equal(8, timer.time, 2);
	}

	[Fact]
	public void LevelTablesScaleWithTheLevel()
	{
		Transform[] spots = { Scenes.Make("A").transform };
		// Level 25 gives the player 15 attack and 150 health, and a helicopter gets no attack.
		PlayerLevelInfo p = SpawnLevelData.GetPlayerInfo(25, spots);
		Assert.Equal(new[] { 15f, 150f }, new[] { p.P_Attack, p.P_Health });
		Assert.Same(spots[0], p.P_Position);
		EnemyTypeInfo tank = SpawnLevelData.GetEnemyInfo(40, 3, Constants.ENEMY_TYPES.TANK);
		Assert.Equal(new[] { 14f, 45f, 48f, 10f, 10f, 15f, 0f }, new[] { tank.E_TypeCount, tank.E_Attack, tank.E_Health, tank.E_FireRate, tank.E_FireInterval, tank.E_KillCashValue, tank.E_KillGoldValue });
		Assert.Equal(6, tank.E_XPGained);
		EnemyTypeInfo jeep = SpawnLevelData.GetEnemyInfo(50, 5, Constants.ENEMY_TYPES.JEEP);
		Assert.Equal(new[] { 10f, 75f, 10 }, new[] { jeep.E_TypeCount, jeep.E_Attack, (float)jeep.E_XPGained });
		Assert.Equal(0, SpawnLevelData.GetEnemyInfo(50, 5, Constants.ENEMY_TYPES.HELICOPTER).E_Attack);
	}
}
