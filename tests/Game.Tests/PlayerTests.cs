/*
 * Checks the player helicopter in a built level: which model is shown, how weapon slots become
 * cannons, weapon models and bombs, and movement limits. It also covers pickups, damage from
 * bullets, lasers and enemy bodies, shields, health upgrades and the boss-death fly-off. Results
 * are read from the player, its health script, saved preferences and the logged sounds.
 */
using UnityEngine;
using Xunit;
using Heli = StoreUIManager.StoreHeliType;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Casts the index of the active helicopter model to the helicopter type; with no model active,
	/// FindIndex gives -1.
	/// </summary>
	static Heli Shown(PlayerEntity p)
	{
		return (Heli)System.Array.FindIndex(p.helicopters, h => h.activeSelf);
	}

	[Fact]
	public void AllotsTheSavedHelicopterTheOneTimeOfferOnceAndTheApacheBeforeTheTutorial()
	{
		Assert.Equal(Heli.HIND, Shown(Level(2).player));
		World.Clear();
		// The one-time offer gives the Kawasaki on one level only and records that it was tried.
		// The next level goes back to the Hind.
		Constant.playWithOneTimeChopperOffer = true;
		Assert.Equal(Heli.KAWASAKI, Shown(Level(2).player));
		Assert.True(PlayerPreferenceManager.getOneTimeChopperOfferTried());
		World.Clear();
		Assert.Equal(Heli.HIND, Shown(Level(2).player));
		World.Clear();
		// With the gameplay tutorial not done, the level uses the Apache.
		PlayerPrefs.SetInt("GamePlayTutorial", 0);
		Scenes.Level l = Scenes.BuildLevel();
		World.Frame(0.02f);
		Assert.Equal(Heli.APACHE, Shown(l.player));
	}

	[Fact]
	public void PodsAndRocketSlotsJoinTheRocketGroupAndBombSlotsAddBombs()
	{
		// Three rocket cannons, all firing the first missile prefab. The last comes from the
		// second extra slot of helicopters[1].
		PlayerEntity p = Level().player;
		Assert.Equal(3, p.rockets.cannons.Count);
		Assert.All(p.rockets.cannons, c => Assert.Same(p.misslePrefabs[0], c.bulletPrefab));
		Assert.Same(p.helicopters[1].transform.FindChild("ExtraSlots").GetChild(1).GetComponent<Cannon>(), p.rockets.cannons[2]);
		Assert.Equal(1, p.getBombCount());
		World.Clear();
		// With no rocket and no bomb saved, the level starts with no rocket cannons, no bombs and
		// no logged exception.
		PlayerPrefs.SetInt("SelectedRocket", (int)WorkshopUIManager.RocketType.NONE);
		PlayerPrefs.SetInt("SelectedBomb", (int)WorkshopUIManager.BombType.NONE);
		Scenes.Level l = Scenes.BuildLevel();
		World.Frame(0.02f);
		Assert.Empty(l.player.rockets.cannons);
		Assert.Equal(0, l.player.getBombCount());
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void WeaponModelsAreRebuiltForAnotherHelicopterWithTheirControllers()
	{
		PlayerEntity p = Level().player;
		// One frame is needed before the weapon models exist; they come without active colliders.
		World.Frame(0.02f);
		Assert.Equal(4, p.DynamicWeapons.Count);
		Assert.All(p.DynamicWeapons, g => Assert.False(g.GetComponentInChildren<Collider>().enabled));
		Assert.Equal(3, p.DynamicWeapons.FindAll(g => g.transform.FindChild("Fire Spray") != null && !g.transform.FindChild("Fire Spray").gameObject.activeSelf).Count);
		Assert.Equal(3, System.Array.FindAll(p.rocketControllers, c => c.activeSelf && p.DynamicWeapons.Contains(c.transform.parent.gameObject)).Length);
		// Switching to the Apache with extra slot 2 set to rocket destroys the old models. It
		// builds 5 under HeliParent[3], with 4 active rocket controllers.
		PlayerPrefs.SetInt("ExtraSlot2", (int)WorkshopUIManager.ExtraSlot.ROCKET);
		GameObject old = p.DynamicWeapons[0];
		p.HeliView(Heli.APACHE);
		World.Frame(0.02f);
		Assert.True(old == null);
		Assert.Equal(5, p.DynamicWeapons.Count);
		Assert.All(p.DynamicWeapons, g => Assert.Same(p.HeliParent[3], g.transform.parent));
		Assert.Equal(4, System.Array.FindAll(p.rocketControllers, c => c != null && c.activeSelf && p.DynamicWeapons.Contains(c.transform.parent.gameObject)).Length);
		// With no rocket and no bomb, rebuilding for the Kawasaki leaves no weapon models.
		PlayerPrefs.SetInt("SelectedRocket", (int)WorkshopUIManager.RocketType.NONE);
		PlayerPrefs.SetInt("SelectedBomb", (int)WorkshopUIManager.BombType.NONE);
		p.HeliView(Heli.KAWASAKI);
		Assert.Empty(p.DynamicWeapons);
	}

	[Fact]
	public void BombsDropWhileAnyRemainWithSoundAndFlash()
	{
		Scenes.Level l = Level();
		PlayerEntity p = l.player;
		Light light = GameObject.Find("Root").GetComponentInChildren<Light>();
		Assert.True(p.HasBombs() && p.AreBombsFull());
		// The level starts with one bomb, so only the first fireBomb spawns one, with rotation
		// frozen, facing down and with the FIRE3 sound.
		p.fireBomb(Quaternion.identity);
		p.fireBomb();
		BombScript bomb = Object.FindObjectOfType<BombScript>();
		Assert.Single(Object.FindObjectsOfType(typeof(BombScript)));
		Assert.True(bomb.TriggerFire);
		Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ, bomb.rigidbody.constraints);
		Near(new Vector3(0, -1, 0), bomb.transform.parent.forward);
		Assert.Contains("play FIRE3", log.ToString());
		Assert.False(p.AreBombsFull());
		// The flash peaks above 0.5 and then settles at 0.3.
		Run(0.2f);
		Assert.True(light.intensity > 0.5f);
		Run(1);
		Assert.Equal(0.3f, light.intensity, 3);
		// The tutorial bomb count is 1, and RefillBombs raises it to 2.
		p.SetBombCountForTutorial();
		Assert.Equal(1, p.getBombCount());
		p.RefillBombs();
		Assert.Equal(2, p.getBombCount());
	}

	[Fact]
	public void MovementIsClampedAndKeepsTheDrawingPlane()
	{
		PlayerEntity p = Level().player;
		// An x of 80 is clamped to 50, and z stays at the drawing plane of -10.
		p.setMovement(80, -10);
		Near(new Vector3(50, -10, -10), p.transform.localPosition);
		p.MovePlayer(new Vector3(3, 4, 5));
		Near(new Vector3(3, 4, -10), p.transform.position);
		p.MoveTo(new Vector3(7, 8, 9));
		Run(0.2f);
		Near(new Vector3(7, 8, -10), p.transform.position);
	}

	[Fact]
	public void PickupsDoWhatTheirKindSays()
	{
		Scenes.Level l = Level();
		PlayerEntity p = l.player;
		// Bullet_Count 2 gives a bullet count of 3. Cash and coin pickups go straight to the saved
		// totals.
		p.pickUpUpgrade(new DTO.Pickup(Constant.PICK_UP.Bullet_Count, 2));
		p.pickUpUpgrade(new DTO.Pickup(Constant.PICK_UP.Cash, 5));
		p.pickUpUpgrade(new DTO.Pickup(Constant.PICK_UP.Coins, 7));
		Assert.Equal(new[] { 3, 5, 7 }, new[] { p.mCannon.bulletCount, PlayerPreferenceManager.GetCash(), PlayerPreferenceManager.GetGold() });
		// 50 damage leaves 50. Each health pickup adds 20, giving 70 and a 0.7 bar, and two more
		// are capped at 100.
		l.playerHealth.damagePlayer(50);
		p.pickUpUpgrade(new DTO.Pickup(Constant.PICK_UP.Health, 0));
		Assert.Equal(70, l.playerHealth.getCurrentHealth());
		Assert.Equal(0.7f, l.pickups.HealthBar.Value, 3);
		p.pickUpUpgrade(new DTO.Pickup(Constant.PICK_UP.Health, 0));
		p.pickUpUpgrade(new DTO.Pickup(Constant.PICK_UP.Health, 0));
		Assert.Equal(100, l.playerHealth.getCurrentHealth());
		p.fireBomb();
		p.pickUpUpgrade(new DTO.Pickup(Constant.PICK_UP.Bomb, 0));
		Assert.True(p.AreBombsFull());
		// The first shield pickup gives a 30-point shield. A second one, while shielded, goes into
		// the shield stock instead.
		p.pickUpUpgrade(new DTO.Pickup(Constant.PICK_UP.Shield, 0));
		Assert.Equal(30, l.playerHealth.getCurrentSheild());
		p.pickUpUpgrade(new DTO.Pickup(Constant.PICK_UP.Shield, 0));
		Assert.Equal(1, Constant.SHEILD_INVETORY_COUNT);
		// A secondary weapon pickup marks the bomb as bought in PlayerPrefs.
		p.pickUpUpgrade(new DTO.Pickup(Constant.Player_Secondary_Weapon_Type.Bomb, true));
		Assert.Equal(1, PlayerPrefs.GetInt("WeaponBoughtBomb", 0));
	}

	/// <summary>
	/// Takes an enemy bullet from the pool at the origin and sets the damage it deals.
	/// </summary>
	PlayerBullet EnemyBullet(Scenes.Level l, float damage)
	{
		PlayerBullet b = ObjectPool.Spawn(l.enemyBulletPrefab, Vector3.zero);
		b.DAMAGE = damage;
		return b;
	}

	[Fact]
	public void HitsTakeHealthUnlessShieldedAndCoinsAreCollected()
	{
		Scenes.Level l = Level();
		PlayerCollisionScript c = l.playerHealth;
		Constant.enemyDeathStreek = 4;
		// A 10-damage hit leaves 90 and puts the bullet away. It also records a hit, resets the
		// enemy death streak and plays PLAYERHIT.
		PlayerBullet b = EnemyBullet(l, 10);
		c.OnTriggerEnter(b.collider);
		Assert.Equal(90, c.getCurrentHealth());
		Assert.False(b.gameObject.activeSelf);
		Assert.False(l.root.NoHit);
		Assert.Equal(0, Constant.enemyDeathStreek);
		Assert.Contains("play PLAYERHIT", log.ToString());
		c.enableSheild();
		c.OnTriggerEnter(EnemyBullet(l, 10).collider);
		Assert.Equal(90, c.getCurrentHealth());
		Assert.Contains("play PLAYERSHIELDHIT", log.ToString());
		// By 31 s the shield has gone.
		Run(31);
		Assert.False(c.sheildSprite.gameObject.activeSelf);
		PlayerBullet laser = EnemyBullet(l, 5);
		laser.isLaser = true;
		// Laser contact drains health on every stay call. 50 calls take 10, which is 0.2 a call at
		// this damage.
		for (int i = 0; i < 50; i++)
			c.OnTriggerStay(laser.collider);
		Assert.Equal(80, c.getCurrentHealth(), 2);
		EnemyScript enemy = Scenes.Make("Enemy").AddComponent<EnemyScript>();
		enemy.gameObject.AddComponent<BoxCollider>();
		// Enemy body contact takes 0.2 on stay and 0.2 on enter: 80 becomes 79.6.
		c.OnTriggerStay(enemy.collider);
		c.OnTriggerEnter(enemy.collider);
		Assert.Equal(79.6f, c.getCurrentHealth(), 2);
		PlayerBullet coin = EnemyBullet(l, 50);
		// A coin adds its value to gold and deals none of its 50 damage.
		coin.isCoin = true;
		coin.coinValue = 3;
		c.OnTriggerEnter(coin.collider);
		Assert.Equal(79.6f, c.getCurrentHealth(), 2);
		coin.isCoin = false;
		// 80 damage at 79.6 health kills the player: the fail screen shows and the level is not
		// won, while the collected gold stays.
		c.OnTriggerEnter(EnemyBullet(l, 80).collider);
		Assert.Contains("play PLAYERDIE", log.ToString());
		Assert.True(l.root.LevelFailScreen.activeSelf);
		Assert.False(l.root.isWon);
		Assert.Equal(3, PlayerPreferenceManager.GetGold());
	}

	[Fact]
	public void TouchingAnEnemyBodyWithNoHealthLeftFailsTheLevel()
	{
		Scenes.Level l = Level();
		PlayerCollisionScript c = l.playerHealth;
		EnemyScript enemy = Scenes.Make("Enemy").AddComponent<EnemyScript>();
		enemy.gameObject.AddComponent<BoxCollider>();
		// At 0.1 health, touching an enemy body fails the level on stay, and again on enter once
		// the screen has been hidden.
		c.damagePlayer(99.9f);
		c.OnTriggerStay(enemy.collider);
		Assert.True(l.root.LevelFailScreen.activeSelf);
		Assert.Contains("play PLAYERDIE", log.ToString());
		l.root.LevelFailScreen.SetActive(false);
		c.OnTriggerEnter(enemy.collider);
		Assert.True(l.root.LevelFailScreen.activeSelf);
		Assert.False(l.root.isWon);
	}

	[Fact]
	public void ShieldItemsNeedStockAndHealthUpgradesAreCapped()
	{
		Scenes.Level l = Level();
		PlayerCollisionScript c = l.playerHealth;
		// With no shield stock, neither call gives a shield.
		c.useSheildItemAtStart();
		c.useSheildItem();
		Assert.Equal(0, c.getCurrentSheild());
		Constant.SHEILD_INVETORY_COUNT = 1;
		// Here the start-of-level use leaves the stock of 1 in place, while useSheildItem takes it
		// and gives 30.
		c.useSheildItemAtStart();
		Assert.Equal(1, Constant.SHEILD_INVETORY_COUNT);
		c.useSheildItem();
		Assert.Equal(0, Constant.SHEILD_INVETORY_COUNT);
		Assert.Equal(30, c.getCurrentSheild());
		PlayerPrefs.SetInt("UpgradedHealth", 150);
		// With a 150 maximum, upgradeHealth(0.2) gives 130, which fits 100 plus 0.2 of 150.
		// upgradeHealth(1) stops at 150.
		c.upgradeHealth(0.2f);
		Assert.Equal(130, c.getCurrentHealth());
		c.upgradeHealth(1);
		Assert.Equal(150, c.getCurrentHealth());
	}

	[Fact]
	public void BossDeathEndsTheLevelWithTheFlyOff()
	{
		Scenes.Level l = Level();
		GameObject thruster = l.player.GetComponent<PlayerLevelEndingAnimation>().thruster;
		// No enemies are left in the scorecard, so boss death alone ends the level.
		Scorecard.GetInstance().TotalEnemies = 0;
		PreferenceManager.addCoins(0);
		l.boss.health = 0;
		World.Frame(0.02f);
		Assert.True(l.boss.GetComponent<BossExplosion>().Explosion.activeSelf);
		Assert.False(l.player.collider.enabled || l.root.enabled);
		// After the boss dies, the player's collider and the root are off, but the cannon still
		// fires its 3 bullets.
		l.player.mCannon.fire();
		Assert.Equal(3, Object.FindObjectsOfType(typeof(PlayerBullet)).Length);
		// The thruster grows first; by 1.5 s the player has flown past z 0. The complete screen
		// only shows by 2.1 s, with the level won.
		Run(0.3f);
		Near(new Vector3(0.5f, 0.5f, 0.5f), thruster.transform.localScale);
		Run(1.2f);
		Assert.True(l.player.transform.position.z > 0);
		Assert.False(l.root.LevelCompleteScreen.activeSelf);
		Run(0.6f);
		Assert.True(l.root.LevelCompleteScreen.activeSelf && l.root.isWon);
	}
}
