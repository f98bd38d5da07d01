/*
 * Bullet tests fire the player's weapons or spawn shots from the pool, step frames, and compare
 * positions, headings and scales with worked numbers. Newest fetches the shot just fired, and
 * Enemy makes a bare object tagged enemy for the homing, impact and laser checks.
 */
using UnityEngine;
using Xunit;

public class BulletTests : GameTest
{
	/// <summary>
	/// Takes the last bullet found as the one just fired, read right after each fire call.
	/// </summary>
	static PlayerBullet Newest()
	{
		Object[] all = Object.FindObjectsOfType(typeof(PlayerBullet));
		return (PlayerBullet)all[all.Length - 1];
	}

	static GameObject Enemy(Vector3 at)
	{
		GameObject e = Scenes.Make("Enemy");
		e.tag = "enemy";
		e.transform.position = at;
		return e;
	}

	[Fact]
	public void DamageFollowsTheSelectedWeaponsAttack()
	{
		Scenes.Level l = Level();
		l.player.mCannon.fire();
		PlayerBullet bullet = Newest();
		l.player.rockets.fire();
		PlayerBullet rocket = Newest();
		PlayerBullet enemy = ObjectPool.Spawn(l.enemyBulletPrefab, Vector3.zero);
		World.Frame(0.02f);
		// One frame in, cannon shots carry 3 damage, rockets 14 and an enemy bullet 10.
		Assert.Equal(new[] { 3f, 14f, 10f }, new[] { bullet.DAMAGE, rocket.DAMAGE, enemy.DAMAGE });
	}

	[Fact]
	public void StraightShotsFlyAlongTheirHeading()
	{
		Scenes.Level l = Level();
		l.player.mCannon.fire();
		PlayerBullet b = Newest();
		Vector3 start = b.transform.position;
		World.Frame(0.02f);
		// Each shot covers 8 units per 0.02 s frame. The cannon shot climbs 8 on y, and a
		// boss-level shot from a gun yawed 90° moves 8 along x.
		Near(start + new Vector3(0, 8, 0), b.transform.position);
		Constant.IS_BOSS_LEVEL = true;
		Transform gun = Scenes.Make("Gun").transform;
		gun.rotation = Quaternion.Euler(0, 90, 0);
		PlayerBullet boss = ObjectPool.Spawn(l.bulletPrefab, Vector3.zero);
		boss.setAngleAndShoot(5, gun);
		World.Frame(0.02f);
		Near(new Vector3(8, 0, 0), boss.transform.position);
		PlayerBullet angled = ObjectPool.Spawn(l.enemyBulletPrefab, new Vector3(0, 0, -5));
		angled.setAngleAndShoot(1, 30);
		World.Frame(0.1f);
		// At 30° the shot covers 8 in 0.1 s: it moves 8·cos30 ≈ 6.928 up and 8·sin30 = 4 back,
		// from z -5 to -9.
		Near(new Vector3(0, 6.928f, -9), angled.transform.position);
		PlayerBullet laser = ObjectPool.Spawn(l.enemyBulletPrefab, new Vector3(1, 2, 3));
		laser.setAngleAndShootLaser(30);
		World.Frame(0.1f);
		// The laser keeps x and y, drops 8 on z and tilts to 30° about z.
		Near(new Vector3(1, 2, -5), laser.transform.position);
		Assert.Equal(30, laser.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void HomingIn2DStartsAtNinetyPlusTheViewAndTurnsAtMostTolerancePerFrame()
	{
		Scenes.Level l = Level();
		Scenes.Make("View").transform.rotation = Quaternion.Euler(0, 0, 10);
		PlayerBullet r = ObjectPool.Spawn(l.rocketPrefabs[0], Vector3.zero);
		r.startFollowShot(Enemy(new Vector3(100, 0, -5)), 0, 90);
		// The start angle is 90 plus the view's 10, giving 100, and one 0.1 s frame turns it to
		// 81. The enemy bullet starts at 90 regardless of the view.
		Assert.Equal(100, r.transform.eulerAngles.z, 2);
		World.Frame(0.1f);
		Assert.Equal(81, r.transform.eulerAngles.z, 2);
		PlayerBullet e = ObjectPool.Spawn(l.enemyBulletPrefab, Vector3.zero);
		e.startFollowShot(Enemy(new Vector3(0, 100, -5)), 0, 90);
		Assert.Equal(90, e.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void RocketsDetachThenHomeOnTheirEnemy()
	{
		Scenes.Level l = Level();
		GameObject target = Enemy(new Vector3(60, 120, -10));
		PlayerBullet r = ObjectPool.Spawn(l.rocketPrefabs[0], Vector3.zero);
		r.startFollowShot3D(target, 30, 2);
		Run(0.5f);
		// After 0.5 s the rocket has climbed at least 50. It then closes over 10 on the target and
		// swings toward positive x, while the advanced rocket keeps its heading.
		Assert.True(r.transform.position.y >= 50);
		float before = Vector3.Distance(r.transform.position, target.transform.position);
		Vector3 heading = r.transform.forward;
		Run(0.5f);
		Assert.True(Vector3.Distance(r.transform.position, target.transform.position) < before - 10);
		Assert.True(r.transform.forward.x > heading.x);
		PlayerPrefs.SetInt("SelectedRocket", (int)WorkshopUIManager.RocketType.ADVANCED);
		PlayerBullet straight = ObjectPool.Spawn(l.rocketPrefabs[2], Vector3.zero);
		straight.startFollowShot3D(target, 30, 2);
		Run(0.5f);
		heading = straight.transform.forward;
		Run(0.5f);
		Near(heading, straight.transform.forward);
	}

	[Fact]
	public void AFarTargetMakesAGroundShotThatDropsItOncePassed()
	{
		Scenes.Level l = Level();
		GameObject ground = Enemy(new Vector3(0, 60, 300));
		PlayerBullet r = ObjectPool.Spawn(l.rocketPrefabs[0], Vector3.zero);
		float maxY = r.maxPosLimits.y;
		r.startFollowShot3D(ground, 300, 5);
		Run(0.6f);
		// A target 300 ahead raises the height limit by 1000. Once the rocket is past z 300,
		// moving the target no longer turns it.
		Assert.Equal(maxY + 1000, r.maxPosLimits.y);
		Run(3);
		Assert.True(r.transform.position.z > 300);
		Vector3 heading = r.transform.forward;
		ground.transform.position = new Vector3(0, 0, 0);
		Run(0.2f);
		Near(heading, r.transform.forward);
		Assert.Equal(maxY + 1000, r.maxPosLimits.y);
	}

	[Fact]
	public void EnemyRocketsFlyAtTheTankManagersSpeed()
	{
		Scenes.Level l = Level();
		Constant.CURRENT_LVL = 5;
		PlayerBullet r = ObjectPool.Spawn(l.missilePrefab, new Vector3(0, 0, 200));
		r.isPlayerBullet = false;
		r.startFollowShot3D(l.player.gameObject, 1, 0);
		Run(1);
		Vector3 at = r.transform.position;
		Run(1);
		// At level 5 the enemy missile covers 25 units per second.
		Assert.Equal(25, Vector3.Distance(at, r.transform.position), 0);
	}

	[Fact]
	public void BezierShotRepeatsTheCurveFromItsStart()
	{
		Scenes.Level l = Level();
		PlayerBullet b = ObjectPool.Spawn(l.enemyBulletPrefab, Vector3.zero);
		// The path follows a quadratic Bézier through (0,0), (50,100) and (100,0). At t 0.5, x =
		// 0.5·50 + 0.25·100 = 50 and y = 50. At t 0.75, x = 0.375·50 + 0.5625·100 = 75 and y =
		// 37.5. The first frame leaves the shot at the start, and t 1 returns it there.
		b.setCurveAndShoot(new Vector2(0, 0), new Vector2(50, 100), new Vector2(100, 0), 50);
		World.Frame(0.5f);
		Near(new Vector3(0, 0, -5), b.transform.position);
		World.Frame(0.5f);
		Near(new Vector3(50, 50, -5), b.transform.position);
		World.Frame(0.25f);
		Near(new Vector3(75, 37.5f, -5), b.transform.position);
		World.Frame(0.25f);
		Near(new Vector3(0, 0, -5), b.transform.position);
	}

	[Fact]
	public void ABulletOffScreenIsRecycledAndStops()
	{
		Scenes.Level l = Level();
		l.player.mCannon.fire();
		PlayerBullet b = Newest();
		World.Frame(0.02f);
		// Once the renderer reports invisible, the next frame deactivates the bullet, and the next
		// shot reuses that same object.
		b.GetComponentInChildren<Renderer>().isVisible = false;
		World.Frame(0.02f);
		Assert.False(b.gameObject.activeSelf);
		l.player.mCannon.fire();
		Assert.Same(b, Newest());
	}

	[Fact]
	public void ImpactSpawnsTheEffectOnTheEnemyAndPlaysTheOverride()
	{
		Scenes.Level l = Level();
		GameObject enemy = Enemy(new Vector3(5, 5, 5));
		PlayerBullet b = ObjectPool.Spawn(l.bulletPrefab, new Vector3(1, 2, 3));
		b.audioOverride = true;
		b.audioClip = l.sound.clips[0];
		// The effect is parented to the enemy at the bullet's position, and the override clip logs
		// its play. On sea levels OnImpactEffectS is spawned instead.
		b.OnImpact(enemy.transform);
		Transform effect = enemy.transform.GetChild(0);
		Assert.Equal("Impact(Clone)", effect.name);
		Near(new Vector3(1, 2, 3), effect.position);
		Assert.Contains("play PLAYERSHIELDHIT at 1", log.ToString());
		Constant.IsSeaLevel = true;
		b.OnImpactEffectS = Scenes.Make("ImpactS", GameObject.Find("Prefabs")).transform;
		b.OnImpact(enemy.transform);
		Assert.Equal("ImpactS(Clone)", enemy.transform.GetChild(1).name);
	}

	[Fact]
	public void LaserShrinksBelowAnEnemyAndGrowsBackOnceClear()
	{
		Scenes.Level l = Level();
		PlayerBullet laser = ObjectPool.Spawn(l.enemyBulletPrefab, Vector3.zero);
		laser.shouldResizeLazer = true;
		((BoxCollider)laser.collider).size = new Vector3(1, 100, 1);
		GameObject enemy = Enemy(new Vector3(0, 136.1f, 0));
		enemy.AddComponent<EnemyScript>();
		enemy.AddComponent<BoxCollider>();
		laser.OnTriggerStay(enemy.GetComponent<Collider>());
		Run(0.1f);
		Assert.Equal(0.5f, laser.transform.localScale.y, 3);
		laser.OnTriggerExit(enemy.GetComponent<Collider>());
		Run(0.01f, 0.01f);
		Assert.Equal(0.7f, laser.transform.localScale.y, 3);
		Run(0.1f);
		Assert.Equal(1, laser.transform.localScale.y, 3);
	}

	[Fact]
	public void FlyingHoldsWhileThePauseShows()
	{
		Scenes.Level l = Level();
		l.player.mCannon.fire();
		PlayerBullet b = Newest();
		World.Frame(0.02f);
		// Position holds while the pause shows. Afterwards 0.1 s moves the shot over 30 up, since
		// 8 per frame gives 40.
		Constant.IsShowingPause = true;
		Run(0.1f);
		Vector3 held = b.transform.position;
		Run(0.1f);
		Near(held, b.transform.position);
		Constant.IsShowingPause = false;
		Run(0.1f);
		Assert.True(b.transform.position.y > held.y + 30);
	}
}
