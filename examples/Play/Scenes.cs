/*
 * Builds the hangar and a level as object trees from the game's components, filling their public
 * fields the way a saved scene would. Each tree's root and its Prefabs holder are created
 * inactive, then every field is set, and the root is switched on last. Each component's Awake
 * therefore runs once, on activation, and finds its fields already filled. Helicopter builds the
 * same player model tree for both the hangar's workshop display and the level's player. Hangar and
 * Level return the handles that the driver reads state through.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out the hangar and a level from the game's own components, as their scenes would, and
/// sets the public fields as the Inspector would. Art is blank: empty objects and clips with no
/// data. Each scene is built inactive and then switched on, so Awake runs as on a scene load.
/// </summary>
public static class Scenes
{
	public class Hangar
	{
		public UIManager ui;
		public TopbarUIManager topbar;
		public UIManagerComponent mainMenu;
		public StoreUIManager store;
		public WorkshopUIManager workshop;
		public CostUpdate heliRushCost;
		public TextMesh ticker;
	}

	/// <summary>
	/// Handles into the level tree: Helicopter fills rocketPrefabs and impactPrefab, and BuildLevel
	/// fills the rest.
	/// </summary>
	public class Level
	{
		public PlayerControlScript root;
		public PlayerEntity player;
		public PlayerCollisionScript playerHealth;
		public NewCameraController cameraRig;
		public Copter3DHUDHandler hud;
		public HUDHandler pickups;
		public BossComponentsMovement bossFight;
		public HealthController boss;
		public HealthController[] tanks, turrets;
		public CarrierMovement carrier;
		public PlayerBullet bulletPrefab, enemyBulletPrefab, missilePrefab;
		public PlayerBullet[] rocketPrefabs;
		public Transform impactPrefab;
		public SoundManager sound;
	}

	/// <summary>
	/// Assigning a parent keeps the world position, so the local position is reset to put the child
	/// at its parent's origin. An active child under an inactive parent stays inactive until that
	/// parent is switched on.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			g.transform.parent = parent.transform;
			g.transform.localPosition = Vector3.zero;
		}
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Under an inactive root the component's Awake waits until the root is activated; under an
	/// active parent it runs inside AddComponent.
	/// </summary>
	static T Make<T>(string name, GameObject parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	static tk2dUIProgressBar Bar(string name, GameObject parent)
	{
		return Make<tk2dUIProgressBar>(name, parent);
	}

	/// <summary>
	/// A bullet, rocket or missile prefab: a collider, a "Rocket"-tagged renderer and a "Fire
	/// Spray", under the inactive holder, as prefabs are not live.
	/// </summary>
	static PlayerBullet BulletPrefab(string name, GameObject holder, bool player, bool rocket, Transform impact)
	{
		PlayerBullet b = Make<PlayerBullet>(name, holder);
		b.isPlayerBullet = player;
		b.isRocket = rocket;
		b.OnImpactEffect = b.OnImpactEffectS = impact;
		// Limits of ±1000 make isOutOfBound true only far outside the play area.
		b.minPosLimits = new Vector2(-1000, -1000);
		b.maxPosLimits = new Vector2(1000, 1000);
		// The collider lets HealthController.OnTriggerEnter find the PlayerBullet on whatever hits
		// it.
		b.gameObject.AddComponent<BoxCollider>();
		Make<Renderer>("Body", b.gameObject).tag = "Rocket";
		Make("Fire Spray", b.gameObject);
		return b;
	}

	/// <summary>
	/// Markers alternate sides and step outwards: i = 0, 1, 2, 3 give x = -1, 2, -3, 4, all at y =
	/// -0.5.
	/// </summary>
	static GameObject[] Markers(GameObject model, string prefix, int count)
	{
		GameObject[] markers = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			markers[i] = Make(prefix + i, model);
			markers[i].transform.localPosition = new Vector3(i % 2 == 0 ? -1 - i : 1 + i, -0.5f, 0);
		}
		return markers;
	}

	/// <summary>
	/// The four helicopter models (LITTLEBIRD, KAWASAKI, HIND, APACHE) with their rocket pods,
	/// extra slots and weapon-model markers, the weapon prefabs and six rocket controllers.
	/// </summary>
	static PlayerEntity Helicopter(GameObject parent, GameObject prefabs, Level level)
	{
		PlayerEntity p = Make<PlayerEntity>("Player", parent);
		Transform impact = Make("Impact", prefabs).transform;
		// Rocket prefab names come from the enum; a number with no RocketType member prints as the
		// number.
		p.misslePrefabs = new PlayerBullet[5];
		for (int i = 0; i < 5; i++)
			p.misslePrefabs[i] = BulletPrefab("Rocket" + (WorkshopUIManager.RocketType)i, prefabs, true, true, impact);
		p.bombPrefabs = new GameObject[4];
		p.bombModelPrefabs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Each bomb prefab carries a Fuse child with a BombScript and a Rigidbody; its
			// separate model prefab holds the collider.
			p.bombPrefabs[i] = Make("Bomb" + (WorkshopUIManager.BombType)i, prefabs);
			GameObject fuse = Make("Fuse", p.bombPrefabs[i]);
			fuse.AddComponent<BombScript>();
			fuse.AddComponent<Rigidbody>();
			p.bombModelPrefabs[i] = Make("BombModel" + (WorkshopUIManager.BombType)i, prefabs);
			p.bombModelPrefabs[i].AddComponent<BoxCollider>();
		}
		// Per model, in the order LittleBird, Kawasaki, Hind, Apache, these give 2, 2, 4, 2 pods
		// and 0, 2, 2, 4 extra slots. The pod counts match the Regular marker counts below, and
		// the slot counts match the MissleExtra and BombExtra counts.
		int[] pods = { 2, 2, 4, 2 }, slots = { 0, 2, 2, 4 };
		string[] names = { "LittleBird", "Kawasaki", "Hind", "Apache" };
		p.helicopters = new GameObject[4];
		p.HeliParent = new Transform[4];
		p.rockets = Make<FireCannonsOnButtonPress>("Rockets", p.gameObject);
		for (int h = 0; h < 4; h++)
		{
			// Every model starts hidden, and the same model order indexes helicopters and
			// HeliParent.
			GameObject model = p.helicopters[h] = Make(names[h], p.gameObject, false);
			p.HeliParent[h] = model.transform;
			GameObject podRoot = Make("RocketPods", model), slotRoot = Make("ExtraSlots", model);
			for (int i = 0; i < pods[h]; i++)
				Make<Cannon>("Pod" + i, podRoot);
			for (int i = 0; i < slots[h]; i++)
				Make<Cannon>("Slot" + i, slotRoot);
		}
		p.LittleBird_RegularSlot = Markers(p.helicopters[0], "Regular", 2);
		p.Kawasaki_RegularSlot = Markers(p.helicopters[1], "Regular", 2);
		p.Kawasaki_MissleExtraSlot = Markers(p.helicopters[1], "MissleExtra", 2);
		p.Kawasaki_BombExtraSlot = Markers(p.helicopters[1], "BombExtra", 2);
		p.Hind_RegularSlot = Markers(p.helicopters[2], "Regular", 4);
		p.Hind_MissleExtraSlot = Markers(p.helicopters[2], "MissleExtra", 2);
		p.Hind_BombExtraSlot = Markers(p.helicopters[2], "BombExtra", 2);
		p.Apache_RegularSlot = Markers(p.helicopters[3], "Regular", 2);
		p.Apache_MissleExtraSlot = Markers(p.helicopters[3], "MissleExtra", 4);
		p.Apache_BombExtraSlot = Markers(p.helicopters[3], "BombExtra", 4);
		p.rocketControllers = new GameObject[6];
		for (int i = 0; i < 6; i++)
			p.rocketControllers[i] = Make("RocketController" + i, p.gameObject, false);
		// Only a level records the rocket prefabs and the shared impact object; the hangar passes
		// null.
		if (level != null)
		{
			level.rocketPrefabs = p.misslePrefabs;
			level.impactPrefab = impact;
		}
		return p;
	}

	public static Hangar BuildHangar()
	{
		Hangar h = new Hangar();
		GameObject scene = Make("Hangar", null, false);
		// The inactive holder keeps the display helicopter's weapon prefabs from running.
		GameObject prefabs = Make("Prefabs", scene, false);
		h.ui = Make<UIManager>("UI", scene);
		h.ui.PromoButton = Make("PromoButton", scene);

		h.topbar = Make<TopbarUIManager>("Topbar", scene);
		h.topbar.Level = Make<TextMesh>("Level", h.topbar.gameObject);
		h.topbar.Coin = Make<TextMesh>("Coin", h.topbar.gameObject);
		h.topbar.Cash = Make<TextMesh>("Cash", h.topbar.gameObject);
		h.topbar.LevelBar = Make("LevelBar", h.topbar.gameObject);
		h.topbar.EnergyBar = Make("EnergyBar", h.topbar.gameObject);
		h.mainMenu = Make<UIManagerComponent>("MainMenu", scene);
		h.ui.Topbar = h.topbar;
		h.ui.MainMenu = h.mainMenu;

		h.workshop = Make<WorkshopUIManager>("Workshop", scene);
		h.workshop.DisplayHeli = Helicopter(h.workshop.gameObject, prefabs, null);
		// Disabling the PlayerEntity stops its Update on the display copy; its Awake still runs
		// when the scene activates.
		h.workshop.DisplayHeli.enabled = false;

		StoreUIManager s = h.store = Make<StoreUIManager>("Store", scene);
		// Switched off before its fields are set, so the store stays hidden when the scene
		// activates and its own Awake waits for its first activation.
		s.gameObject.SetActive(false);
		GameObject g = s.gameObject;
		s._UIManager = h.ui;
		s._WorkshopUIManager = h.workshop;
		s.HealthValue = Make<TextMesh>("HealthValue", g);
		s.Strafing = Make<TextMesh>("Strafing", g);
		s.Cannon = Make<TextMesh>("Cannon", g);
		s.RocketPods = Make<TextMesh>("RocketPods", g);
		s.ExtraSlots = Make<TextMesh>("ExtraSlots", g);
		s.Price = Make<TextMesh>("Price", g);
		s.BuyButton = Make("BuyButton", g);
		s.BuyRushButton = Make("BuyRushButton", g);
		h.heliRushCost = s.BuyRushButton.AddComponent<CostUpdate>();
		h.heliRushCost._Type = CostUpdate.ButtonType.HELI;
		// This is the only TextMesh under the rush button, which the driver reads through
		// GetComponentInChildren.
		Make<TextMesh>("RushValue", s.BuyRushButton);
		s.SelectButton = Make("SelectButton", g);
		s.Apache0 = Make("Apache0", g);
		s.Apache1 = Make("Apache1", g);
		s.Hind0 = Make("Hind0", g);
		s.Hind1 = Make("Hind1", g);
		s.Kawasake0 = Make("Kawasake0", g);
		s.Kawasake1 = Make("Kawasake1", g);
		s.Littlebird0 = Make("Littlebird0", g);
		s.littlebird1 = Make("littlebird1", g);
		s.SpecPanel = Make("SpecPanel", g);
		s.SpecPanel.AddComponent<AppearDisappearScript>();
		s.PriceDiscountSticker = Make("PriceDiscountSticker", g);
		s.PriceDiscountSticker1 = Make("PriceDiscountSticker1", g);
		s.ProblemStatement = Make<TextMesh>("ProblemStatement", g);
		// The ticker is a child of ProblemStatement, so it is shown and hidden along with it.
		h.ticker = Make<TextMesh>("Ticker", s.ProblemStatement.gameObject);
		s.ProblemStatement.gameObject.AddComponent<TimerTicker>().TickerText = h.ticker;
		s.Apache = Make("Apache", g);
		s.Hind = Make("Hind", g);
		s.LittleBird = Make("LittleBird", g);
		s.Kawasaki = Make("Kawasaki", g);
		// Activated last so every Awake sees the references set above.
		scene.SetActive(true);
		return h;
	}

	/// <summary>
	/// Builds one enemy, tagged "enemy" so that player rockets can home on it. Its gun Cannon is
	/// driven by an AIController that does not fire until its enable flag is set. Its collider
	/// starts disabled, so neither trigger hits nor bombs reach it until something enables it.
	/// </summary>
	static HealthController Enemy(string name, GameObject parent, Vector3 position, PlayerBullet bullet, float health)
	{
		HealthController e = Make<HealthController>(name, parent);
		e.health = health;
		e.tag = "enemy";
		e.transform.position = position;
		e.gameObject.AddComponent<BoxCollider>().enabled = false;
		Cannon gun = Make<Cannon>("Gun", e.gameObject);
		gun.bulletPrefab = gun.bulletPrefabS = bullet;
		Make<AIController>("AI", e.gameObject).cannon = gun;
		Make<SceneToUIPosition>("Marker", e.gameObject).arrow = Make("Arrow", e.gameObject, false);
		return e;
	}

	public static Level BuildLevel()
	{
		Level l = new Level();
		GameObject scene = Make("Level", null, false);
		GameObject prefabs = Make("Prefabs", scene, false);
		l.root = Make<PlayerControlScript>("Root", scene);
		Make<Light>("Directional light", l.root.gameObject).intensity = 0.3f;
		// Both end screens start hidden; showLevelFailCompleteScreen switches on one of them
		// according to isWon.
		l.root.LevelFailScreen = Make("LevelFail", scene, false);
		l.root.LevelCompleteScreen = Make("LevelComplete", scene, false);

		l.sound = Make<SoundManager>("Sound", scene);
		l.sound.gameObject.AddComponent<AudioSource>();
		// Four clips, one per Constant.Sounds value and named after it, so that each value indexes
		// its clip.
		l.sound.clips = new AudioClip[4];
		for (int i = 0; i < 4; i++)
			l.sound.clips[i] = new AudioClip { name = ((Constant.Sounds)i).ToString() };

		// Must run before the bullet prefabs below, which take the l.impactPrefab that Helicopter
		// sets.
		PlayerEntity p = l.player = Helicopter(scene, prefabs, l);
		// AIController, LookAtScript and enemy rockets all find the player by this tag.
		p.tag = "Player";
		// The player's area is 100 wide by 60 high around the origin.
		p.minPosLimits = new Vector2(-50, -30);
		p.maxPosLimits = new Vector2(50, 30);
		p.transform.localPosition = new Vector3(0, 0, -10);
		p.gameObject.AddComponent<Rigidbody>();
		p.gameObject.AddComponent<BoxCollider>();
		p.gameObject.AddComponent<NewHelicopterController>();
		l.bulletPrefab = BulletPrefab("Bullet", prefabs, true, false, l.impactPrefab);
		// Not a player bullet, so HealthController ignores it on contact.
		l.enemyBulletPrefab = BulletPrefab("EnemyBullet", prefabs, false, false, l.impactPrefab);
		// A rocket, so Cannon sends it homing on the nearest "enemy" instead of straight ahead.
		l.missilePrefab = BulletPrefab("Missile", prefabs, true, true, l.impactPrefab);
		p.mCannon = Make<Cannon>("Cannon", p.gameObject);
		p.mCannon.bulletPrefab = p.mCannon.bulletPrefabS = l.bulletPrefab;
		l.playerHealth = p.gameObject.AddComponent<PlayerCollisionScript>();
		l.playerHealth.Root = l.root;
		l.playerHealth.sheildSprite = Make<tk2dSprite>("Shield", p.gameObject);
		PlayerLevelEndingAnimation ending = p.gameObject.AddComponent<PlayerLevelEndingAnimation>();
		ending.thruster = Make("Thruster", p.gameObject);
		ending.source = Make("FlyOffPath", scene);
		// Fly-off path points at (0, 0, 0), (0, 10, 20) and (0, 20, 40).
		for (int i = 0; i < 3; i++)
			Make("Point" + i, ending.source).transform.position = new Vector3(0, 10 * i, 20 * i);
		l.root.player = p;

		l.cameraRig = Make<NewCameraController>("CameraRig", scene);
		l.cameraRig.tag = "CameraHolder";
		l.cameraRig.player = p;
		// The missile cannon sits on the player, and the rig's fireMissile fires it.
		l.cameraRig.missileCannon = Make<Cannon>("MissileCannon", p.gameObject);
		l.cameraRig.missileCannon.bulletPrefab = l.cameraRig.missileCannon.bulletPrefabS = l.missilePrefab;
		l.root.cameraController = l.cameraRig;

		Copter3DHUDHandler hud = l.hud = Make<Copter3DHUDHandler>("HUD", scene);
		hud.cameraController = l.cameraRig;
		hud.bulletCannon = new Copter3DHUDHandler.ReloadAbleCannonAttributes();
		hud.rocketCannon = new Copter3DHUDHandler.ReloadAbleCannonAttributes { rateOfFire = 1 };
		hud.MissileCannon = new Copter3DHUDHandler.ReloadAbleCannonAttributes { clipSize = 1, rateOfFire = 0.1f };
		hud.AirstrikeCannon = new Copter3DHUDHandler.ReloadAbleCannonAttributes { clipSize = 1, rateOfFire = 0.1f };
		hud.bulletBase = Make("BulletBase", hud.gameObject).transform;
		hud.rocketBase = Make("RocketBase", hud.gameObject).transform;
		hud.MissileBase = Make("MissileBase", hud.gameObject).transform;
		hud.AirStrikeBase = Make("AirStrikeBase", hud.gameObject).transform;
		foreach (Transform b in new Transform[] { hud.bulletBase, hud.rocketBase, hud.MissileBase, hud.AirStrikeBase })
			Bar("Count", b.gameObject);
		hud.CannonLoadBar = Bar("CannonLoadBar", hud.gameObject);
		hud.RocketloadBar = Bar("RocketloadBar", hud.gameObject);
		hud.MissileloadBar = Bar("MissileloadBar", hud.gameObject);
		hud.AirCraftreloadBar = Bar("AirCraftreloadBar", hud.gameObject);
		hud.score = Make<TextMesh>("Score", hud.gameObject);
		hud.TapToPlay = Make("TapToPlay", hud.gameObject);
		hud.radar = Make<Radar>("Radar", hud.gameObject);
		// One HUDHandler serves as both the level's pickups handle and the player's hudHandler.
		l.pickups = p.hudHandler = Make<HUDHandler>("Pickups", hud.gameObject);
		l.pickups.player = p;
		// PickUpHealth fills this bar with current over maximum health.
		l.pickups.HealthBar = Bar("HealthBar", hud.gameObject);

		Make<BossTankManager>("TankManager", scene);
		l.bossFight = Make<BossComponentsMovement>("BossFight", scene);
		l.boss = Enemy("Boss", l.bossFight.gameObject, new Vector3(0, 0, 300), l.enemyBulletPrefab, 500);
		// While noHit is set, TakeDamage ignores all damage, so no hit brings the boss to zero
		// health or sets off BaseBossScript.
		l.boss.noHit = true;
		// Unlike the other enemies, its collider is on from the start, so bombs pass their check
		// for it, though noHit still blocks the damage.
		l.boss.collider.enabled = true;
		l.boss.gameObject.AddComponent<BaseBossScript>().Root = l.root;
		l.boss.gameObject.AddComponent<BossExplosion>().Explosion = Make("Explosion", l.boss.gameObject, false);
		l.bossFight.boss = l.boss.gameObject;
		// The single boss gun is its own enemy with 50 health, placed as a child of the boss.
		l.bossFight.bossGuns = new GameObject[] { Enemy("BossGun", l.boss.gameObject, new Vector3(0, 5, 300), l.enemyBulletPrefab, 50).gameObject };
		l.tanks = new HealthController[4];
		l.turrets = new HealthController[4];
		l.bossFight.tanks = new GameObject[4];
		l.bossFight.turrets = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Tanks sit at x = -40 and 40, with z = 250 for i = 0, 1 and z = 270 for i = 2, 3.
			// Turrets sit at x = -20 and 20, with z = 280 and 300, and every one of them is at y =
			// -20.
			l.tanks[i] = Enemy("Tank" + i, l.bossFight.gameObject, new Vector3(-40 + 80 * (i % 2), -20, 250 + 20 * (i / 2)), l.enemyBulletPrefab, 30);
			// Each tank's turret child faces the player only once its enable flag is set.
			Make<LookAtScript>("Turret", l.tanks[i].gameObject);
			l.turrets[i] = Enemy("Turret" + i, l.bossFight.gameObject, new Vector3(-20 + 40 * (i % 2), -20, 280 + 20 * (i / 2)), l.enemyBulletPrefab, 30);
			l.bossFight.tanks[i] = l.tanks[i].gameObject;
			l.bossFight.turrets[i] = l.turrets[i].gameObject;
		}
		l.bossFight.targetPosition1 = Make("Target1", scene);
		l.bossFight.targetPosition1.transform.position = new Vector3(-20, -20, 150);
		l.bossFight.targetPosition2 = Make("Target2", scene);
		l.bossFight.targetPosition2.transform.position = new Vector3(20, -20, 150);
		Scorecard.GetInstance().TotalEnemies = scene.GetComponentsInChildren<HealthController>().Length;

		l.carrier = Make<CarrierMovement>("Carrier", scene);
		l.carrier.targets = Make("AirCareerTargets", scene);
		for (int i = 0; i < 3; i++)
			Make("CarrierTarget" + i, l.carrier.targets).transform.position = new Vector3(100 * i - 100, 0, 400);
		// Switched on last so every Awake sees the wiring above.
		scene.SetActive(true);
		return l;
	}
}
