/*
 * Sets up and runs the player's helicopter. Start picks the helicopter from stored preferences: a
 * one-time offer, the cached selection, or APACHE while the gameplay tutorial is unfinished. It
 * then activates that model, adds its rocket pods and rocket extra slots to the shared rockets
 * cannon list, and counts its bomb extra slots into BombCount. HeliView follows, building display
 * models of the fitted weapons and hanging the rocketControllers on the rocket models. Each fired
 * bomb counts against BombCount through bombFired until RefillBombs, and a bomb fired while no
 * flash is running brightens the scene's directional light and then brings it back; the remaining
 * methods clamp or set the player's position and apply pickups.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Relies on Entity for Start and for the minPosLimits and maxPosLimits that setMovement clamps
/// against.
/// </summary>
public class PlayerEntity : Entity
{
	public DTO.UnitMetaInfo mMetaIfo;
	private bool ep2Completed = true;
	private bool ep1Completed;
	private bool ep3Completed;
	public Cannon mCannon;
	/// <summary>
	/// Indexed by the integer value of the selected bomb type when a bomb is fired;
	/// bombModelPrefabs uses the same index for the display models HeliView builds.
	/// </summary>
	public GameObject[] bombPrefabs;
	public GameObject[] bombModelPrefabs;
	/// <summary>
	/// Indexed by the integer value of the selected rocket type, both for the cannons' bullets and
	/// for HeliView's display models, so the array order must follow that enum.
	/// </summary>
	public PlayerBullet[] misslePrefabs;
	public int currentHealth;
	public Constant.Bullet_Pattern currentBulletPattern;
	public float healthUpgradePercentage = 20;
	public HUDHandler hudHandler;
	public float bombMaxGlowIntesity = 0.7f;
	public float bombGlowIntensitySpeed = 1.4f;
	/// <summary>
	/// Entries 0 to 3 are LITTLEBIRD, KAWASAKI, HIND and APACHE, the order Start uses; HeliParent
	/// follows the same order in HeliView.
	/// </summary>
	public GameObject [] helicopters;
	public FireCannonsOnButtonPress rockets;
	/// <summary>
	/// Bomb capacity: one per BOMB extra slot counted in EnableAndSetExtraPods, or 2 through
	/// SetBombCountForTutorial, which overwrites the count rather than adding to it.
	/// </summary>
	private int BombCount;

	/// <summary>
	/// Bombs used since the last RefillBombs; fireBomb spawns nothing once this reaches BombCount.
	/// </summary>
	private  int bombFired;

	Dictionary<StoreUIManager.StoreHeliType, Vector2> HeliSpeedMapping = new Dictionary<StoreUIManager.StoreHeliType,Vector2>()
	{
		{StoreUIManager.StoreHeliType.LITTLEBIRD, new Vector2(300,250)},
		{StoreUIManager.StoreHeliType.KAWASAKI, new Vector2(600,450)},
		{StoreUIManager.StoreHeliType.HIND, new Vector2(400,300)},
		{StoreUIManager.StoreHeliType.APACHE, new Vector2(600,450)}
	};

	public Cannon[] TutorialRocketPods;
	public void SetBombCountForTutorial ()
	{
		BombCount = 2;
	}

	/// <summary>
	/// True only when nothing has been fired since the last refill, whatever BombCount is.
	/// </summary>
	public bool AreBombsFull ()
	{
		return bombFired == 0;
	}

	void Start()
	{
		base.Start ();

		StoreUIManager.StoreHeliType allotedHeli;
		// The offer gives KAWASAKI once and records that it was tried, so later runs fall back to
		// the cached selection.
		if (!PlayerPreferenceManager.getOneTimeChopperOfferTried ()&& Constant.playWithOneTimeChopperOffer) 
		{
			allotedHeli = StoreUIManager.StoreHeliType.KAWASAKI;
			PlayerPreferenceManager.setOneTimeChopperOfferTried ();
		}
		else
			allotedHeli = Constant.CachedSelectedHeli;

		{
			// Checked last, so an unfinished gameplay tutorial forces APACHE over both the offer
			// and the cached choice; the offer is still recorded as tried in that case.
			if(!PlayerPreferenceManager.GetHasBeenThroughGamePlayTutorial())
				allotedHeli = StoreUIManager.StoreHeliType.APACHE;
		}
	    

		// Extra slot counts depend on the helicopter: 2 for KAWASAKI and HIND, 4 for APACHE, none
		// for LITTLEBIRD. Regular pods are added before extra pods, so rockets.cannons lists them
		// first.
		switch (allotedHeli) {
		case StoreUIManager.StoreHeliType.LITTLEBIRD:
			helicopters [0].SetActive (true);
			EnableAndSetRocketPods( helicopters [0]);
			break;
		case StoreUIManager.StoreHeliType.KAWASAKI:
			helicopters [1].SetActive (true);
			EnableAndSetRocketPods( helicopters [1]);
			EnableAndSetExtraPods( helicopters [1], 2, allotedHeli);
			break;
		case StoreUIManager.StoreHeliType.HIND:
			helicopters [2].SetActive (true);
			EnableAndSetRocketPods( helicopters [2]);
			EnableAndSetExtraPods( helicopters [2], 2, allotedHeli);
			break;
		case StoreUIManager.StoreHeliType.APACHE:
			helicopters [3].SetActive (true);
			EnableAndSetRocketPods( helicopters [3]);
			EnableAndSetExtraPods( helicopters [3], 4, allotedHeli);
			break;
		}

		// Runs after the cannons are set and builds only display models; firing goes through the
		// cannons added above.
		HeliView(allotedHeli);
	}

	public void RefillBombs()
	{
		bombFired = 0;
	}

	/// <summary>
	/// Tests capacity, not what is left; getBombCount gives the remaining number.
	/// </summary>
	public bool HasBombs()
	{
		return BombCount > 0;
	}

	private void EnableAndSetRocketPods(GameObject helicopter)
	{
		// With no rocket selected, the RocketPods children are left out of rockets.cannons and
		// keep their own prefabs.
		if( PlayerPreferenceManager.GetSelectedRocket() == WorkshopUIManager.RocketType.NONE )
			return;
		
		// Expects a child named RocketPods whose every child has a Cannon component.
		Transform t = helicopter.transform.FindChild("RocketPods");

		for(int i = 0; i < t.childCount; i++)
		{
			Cannon c = t.transform.GetChild(i).GetComponent<Cannon>();
			rockets.cannons.Add(c);
			c.bulletPrefabS = c.bulletPrefab = misslePrefabs[(int)PlayerPreferenceManager.GetSelectedRocket()];
		}
	}

	/// <summary>
	/// Remaining bombs; for example, BombCount 3 and bombFired 1 gives 2.
	/// </summary>
	public int getBombCount()
	{
		return BombCount - bombFired;
	}
	/// <summary>
	/// Walks extra slots 0 to numSlots-1. Each BOMB slot adds one bomb; each ROCKET slot turns the
	/// ExtraSlots child with the same index into a rocket cannon. A slot whose weapon is NONE adds
	/// nothing.
	/// </summary>
	private void EnableAndSetExtraPods(GameObject helicopter, int numSlots, StoreUIManager.StoreHeliType selected)
	{
		Transform extraSlots = helicopter.transform.FindChild("ExtraSlots");

		for(int i = 0; i < numSlots; i++)
		{
			// The slot index serves both as the SlotType value and as the ExtraSlots child index,
			// so the two must line up. Example: APACHE with BOMB, ROCKET, BOMB, NONE, and both a
			// bomb and a rocket selected, adds 2 to BombCount and one cannon from child 1.
			WorkshopUIManager.SlotType type = (WorkshopUIManager.SlotType) i;
			if( PlayerPreferenceManager.GetExtraSlot(type) == WorkshopUIManager.ExtraSlot.BOMB && PlayerPreferenceManager.GetSelectedBomb() != WorkshopUIManager.BombType.NONE )
				BombCount++;
			else if( PlayerPreferenceManager.GetExtraSlot(type) == WorkshopUIManager.ExtraSlot.ROCKET && PlayerPreferenceManager.GetSelectedRocket() != WorkshopUIManager.RocketType.NONE )
			{
				// BOMB slots leave their ExtraSlots child untouched; only ROCKET slots read it.
				Cannon secondary_cannon = extraSlots.transform.GetChild(i).GetComponent<Cannon>();
				secondary_cannon.bulletPrefabS = secondary_cannon.bulletPrefab = misslePrefabs[(int)PlayerPreferenceManager.GetSelectedRocket()];

				rockets.cannons.Add(secondary_cannon);
			}
		}
	}

	public GameObject[] Apache_MissleExtraSlot;
	public GameObject[] Kawasaki_MissleExtraSlot;
	public GameObject[] Hind_MissleExtraSlot;

	public GameObject[] Apache_BombExtraSlot;
	public GameObject[] Kawasaki_BombExtraSlot;
	public GameObject[] Hind_BombExtraSlot;

	public GameObject[] Apache_RegularSlot;
	public GameObject[] Kawasaki_RegularSlot;
	public GameObject[] Hind_RegularSlot;
	public GameObject[] LittleBird_RegularSlot;

	/// <summary>
	/// Display models built by HeliView; they are destroyed at the start of its next call.
	/// </summary>
	public List<GameObject> DynamicWeapons;

	public Transform[] HeliParent;

	/// <summary>
	/// Needs at least as many entries as HeliView builds rocket models: the helicopter's regular
	/// slots plus its ROCKET extra slots.
	/// </summary>
	public GameObject[] rocketControllers;

	/// <summary>
	/// Each rocket model built takes the next rocketControllers entry; HeliView starts again from
	/// the first.
	/// </summary>
	private int rocketInitializationIterator;

	/// <summary>
	/// Rebuilds the weapon models on the given helicopter from the stored bomb, rocket and
	/// extra-slot choices. Each model takes a slot marker's position, rotation and local scale, is
	/// parented to that helicopter's HeliParent entry and has its collider turned off. Rocket
	/// models also get their Fire Spray child hidden and a controller attached after a physics
	/// step.
	/// </summary>
	public void HeliView(StoreUIManager.StoreHeliType heli)
	{
		// Null on the first call; later calls destroy the models from the previous call.
		if (DynamicWeapons == null) 
			DynamicWeapons = new List<GameObject> ();
		else
		{
			foreach (GameObject g in DynamicWeapons) 
			{
				Destroy (g);
			}
			DynamicWeapons.Clear ();
		}

		// The controllers are taken off the old models, which are destroyed with their children.
		foreach (GameObject g in rocketControllers) 
		{
			g.SetActive (false);
			g.transform.parent = transform;
		}
		rocketInitializationIterator = 0;

		// bomb and rocket stay null when nothing is selected, which the extra-slot checks below
		// test.
		GameObject bomb = null;
		GameObject rocket = null;
		if(PlayerPreferenceManager.GetSelectedBomb() != WorkshopUIManager.BombType.NONE)
			bomb = bombModelPrefabs [(int) PlayerPreferenceManager.GetSelectedBomb()];

		if (PlayerPreferenceManager.GetSelectedRocket () != WorkshopUIManager.RocketType.NONE)
			rocket = misslePrefabs [(int) PlayerPreferenceManager.GetSelectedRocket()].gameObject;

		switch(heli)
		{
		// For APACHE, slots 2 to 4 are built whenever slot 1 is not NONE. A BOMB or ROCKET slot gets
		// the selected weapon's model; with that weapon NONE, the slot stays empty.
		case StoreUIManager.StoreHeliType.APACHE:
			
			// Breaks at once when no rocket is selected, so no regular slot gets a model.
			for (int i = 0; i < Apache_RegularSlot.Length; i++) 
			{
				if( PlayerPreferenceManager.GetSelectedRocket() == WorkshopUIManager.RocketType.NONE )
					break;

				GameObject emptyGO = Instantiate( rocket, Apache_RegularSlot [i].transform.position, Apache_RegularSlot[i].transform.rotation) as GameObject;

				// Takes the first Collider among the model's children, so each prefab needs one.
				emptyGO.GetComponentInChildren<Collider> ().enabled = false;
				emptyGO.transform.parent = HeliParent [3];
				emptyGO.transform.localScale = Apache_RegularSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);

				DynamicWeapons.Add (emptyGO);
				// The controller index advances only for rocket models, never for bombs.
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}

			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT1) == WorkshopUIManager.ExtraSlot.NONE)
				break;

			// Index 0 picks the first marker in both the bomb and the missile slot arrays; the
			// later slots use 1 to 3.
			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT1) == WorkshopUIManager.ExtraSlot.BOMB && bomb != null)
			{
				int i = 0;
				var emptyGO = Instantiate(bomb, Apache_BombExtraSlot [i].transform.position, Apache_BombExtraSlot[i].transform.rotation) as GameObject;

				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [3];
				emptyGO.transform.localScale = Apache_BombExtraSlot [i].transform.localScale;

				DynamicWeapons.Add(emptyGO);
				
			}else if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT1) == WorkshopUIManager.ExtraSlot.ROCKET && rocket != null)
			{
				int i = 0;
				var emptyGO = Instantiate(rocket, Apache_MissleExtraSlot [i].transform.position, Apache_MissleExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [3];
				emptyGO.transform.localScale = Apache_MissleExtraSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}


			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT2) == WorkshopUIManager.ExtraSlot.BOMB && bomb != null)
			{
				int i = 1;
				var emptyGO = Instantiate(bomb, Apache_BombExtraSlot [i].transform.position, Apache_BombExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [3];
				emptyGO.transform.localScale = Apache_BombExtraSlot [i].transform.localScale;
				
				DynamicWeapons.Add(emptyGO);
			}else if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT2) == WorkshopUIManager.ExtraSlot.ROCKET && rocket != null)
			{
				int i = 1;
				var emptyGO = Instantiate(rocket, Apache_MissleExtraSlot [i].transform.position, Apache_MissleExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [3];
				emptyGO.transform.localScale = Apache_MissleExtraSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}

			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT3) == WorkshopUIManager.ExtraSlot.BOMB && bomb != null)
			{
				int i = 2;
				var emptyGO = Instantiate(bomb, Apache_BombExtraSlot [i].transform.position, Apache_BombExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [3];
				emptyGO.transform.localScale = Apache_BombExtraSlot [i].transform.localScale;
				
				DynamicWeapons.Add(emptyGO);
			}else if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT3) == WorkshopUIManager.ExtraSlot.ROCKET && rocket != null)
			{
				int i = 2;
				var emptyGO = Instantiate(rocket, Apache_MissleExtraSlot [i].transform.position, Apache_MissleExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [3];
				emptyGO.transform.localScale = Apache_MissleExtraSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}

			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT4) == WorkshopUIManager.ExtraSlot.BOMB && bomb != null)
			{
				int i = 3;
				var emptyGO = Instantiate(bomb, Apache_BombExtraSlot [i].transform.position, Apache_BombExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [3];
				emptyGO.transform.localScale = Apache_BombExtraSlot [i].transform.localScale;
				
				DynamicWeapons.Add(emptyGO);
			}else if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT4) == WorkshopUIManager.ExtraSlot.ROCKET && rocket != null)
			{
				int i = 3;
				var emptyGO = Instantiate(rocket, Apache_MissleExtraSlot [i].transform.position, Apache_MissleExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [3];
				emptyGO.transform.localScale = Apache_MissleExtraSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}


			break;
		case StoreUIManager.StoreHeliType.KAWASAKI:
			
			for (int i = 0; i < Kawasaki_RegularSlot.Length; i++) 
			{
				if( PlayerPreferenceManager.GetSelectedRocket() == WorkshopUIManager.RocketType.NONE )
					break;
				GameObject emptyGO = Instantiate(rocket, Kawasaki_RegularSlot [i].transform.position, Kawasaki_RegularSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [1];
				emptyGO.transform.localScale = Kawasaki_RegularSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);

				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}

			// As for APACHE, slot 2 is skipped when slot 1 is NONE; KAWASAKI has only these two
			// extra slots.
			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT1) == WorkshopUIManager.ExtraSlot.NONE)
				break;
			
			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT1) == WorkshopUIManager.ExtraSlot.BOMB && bomb != null)
			{
				int i = 0;
				var emptyGO = Instantiate(bomb, Kawasaki_BombExtraSlot [i].transform.position, Kawasaki_BombExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [1];
				emptyGO.transform.localScale = Kawasaki_BombExtraSlot [i].transform.localScale;
				
				DynamicWeapons.Add(emptyGO);
				
			}else if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT1) == WorkshopUIManager.ExtraSlot.ROCKET && rocket != null)
			{
				int i = 0;
				var emptyGO = Instantiate(rocket, Kawasaki_MissleExtraSlot [i].transform.position, Kawasaki_MissleExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [1];
				emptyGO.transform.localScale = Kawasaki_MissleExtraSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}
			
			
			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT2) == WorkshopUIManager.ExtraSlot.BOMB && bomb != null)
			{
				int i = 1;
				var emptyGO = Instantiate(bomb, Kawasaki_BombExtraSlot [i].transform.position, Kawasaki_BombExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [1];
				emptyGO.transform.localScale = Kawasaki_BombExtraSlot [i].transform.localScale;
				
				DynamicWeapons.Add(emptyGO);
			}else if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT2) == WorkshopUIManager.ExtraSlot.ROCKET && rocket != null)
			{
				int i = 1;
				var emptyGO = Instantiate(rocket, Kawasaki_MissleExtraSlot [i].transform.position, Kawasaki_MissleExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [1];
				emptyGO.transform.localScale = Kawasaki_MissleExtraSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}
			
			
			break;
		case StoreUIManager.StoreHeliType.HIND:
			
			for (int i = 0; i < Hind_RegularSlot.Length; i++) 
			{
				if( PlayerPreferenceManager.GetSelectedRocket() == WorkshopUIManager.RocketType.NONE )
					break;
				GameObject emptyGO = Instantiate(rocket, Hind_RegularSlot [i].transform.position, Hind_RegularSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [2];
				emptyGO.transform.localScale = Hind_RegularSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}
			
			// HIND also has two extra slots and skips slot 2 when slot 1 is NONE.
			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT1) == WorkshopUIManager.ExtraSlot.NONE)
				break;
			
			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT1) == WorkshopUIManager.ExtraSlot.BOMB && bomb != null)
			{
				int i = 0;
				var emptyGO = Instantiate(bomb, Hind_BombExtraSlot [i].transform.position, Hind_BombExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [2];
				emptyGO.transform.localScale = Hind_BombExtraSlot [i].transform.localScale;
				
				DynamicWeapons.Add(emptyGO);
				
			}else if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT1) == WorkshopUIManager.ExtraSlot.ROCKET && rocket != null)
			{
				int i = 0;
				var emptyGO = Instantiate(rocket, Hind_MissleExtraSlot [i].transform.position, Hind_MissleExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [2];
				emptyGO.transform.localScale = Hind_MissleExtraSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}
			
			
			if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT2) == WorkshopUIManager.ExtraSlot.BOMB && bomb != null)
			{
				int i = 1;
				var emptyGO = Instantiate(bomb, Hind_BombExtraSlot [i].transform.position, Hind_BombExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [2];
				emptyGO.transform.localScale = Hind_BombExtraSlot [i].transform.localScale;
				
				DynamicWeapons.Add(emptyGO);
			}else if(PlayerPreferenceManager.GetExtraSlot(WorkshopUIManager.SlotType.SLOT2) == WorkshopUIManager.ExtraSlot.ROCKET && rocket != null)
			{
				int i = 1;
				var emptyGO = Instantiate(rocket, Hind_MissleExtraSlot [i].transform.position, Hind_MissleExtraSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [2];
				emptyGO.transform.localScale = Hind_MissleExtraSlot [i].transform.localScale;
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}

			break;

		case StoreUIManager.StoreHeliType.LITTLEBIRD:
			// LITTLEBIRD has no extra slots, so only regular rocket models are built.
			for (int i = 0; i < LittleBird_RegularSlot.Length; i++) 
			{
				if( PlayerPreferenceManager.GetSelectedRocket() == WorkshopUIManager.RocketType.NONE )
					break;
				GameObject emptyGO = Instantiate(rocket, LittleBird_RegularSlot [i].transform.position, LittleBird_RegularSlot[i].transform.rotation) as GameObject;
				
				emptyGO.GetComponentInChildren<Collider>().enabled = false;
				emptyGO.transform.parent = HeliParent [0];
				emptyGO.transform.FindChild ("Fire Spray").gameObject.SetActive (false);
				emptyGO.transform.localScale = LittleBird_RegularSlot [i].transform.localScale;
				
				DynamicWeapons.Add(emptyGO);
				StartCoroutine(initAfterOneFrame(rocketControllers[rocketInitializationIterator], emptyGO));
				rocketInitializationIterator++;
			}
			
			break;

		}





	}

	/// <summary>
	/// Waits until after the next fixed physics step, then turns the controller on and moves it
	/// under the rocket model at zero local position and rotation.
	/// </summary>
	IEnumerator initAfterOneFrame(GameObject obj, GameObject src)
	{
		yield return new WaitForFixedUpdate ();
		obj.SetActive (true);
        obj.transform.parent = src.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
	/// <summary>
	/// Does nothing once bombFired reaches BombCount; for example, with BombCount 2 the third call
	/// before RefillBombs spawns nothing. The bomb appears at the player, is rotated 90 degrees
	/// about X and has TriggerFire set on its BombScript.
	/// </summary>
	public void fireBomb()
	{
		print ("firing bomb");
		if (bombFired < BombCount) {
			int bombIndex = (int)PlayerPreferenceManager.GetSelectedBomb();

			GameObject go = (GameObject) Instantiate (bombPrefabs [bombIndex], transform.position, transform.rotation);

			go.GetComponentInChildren<BombScript> ().TriggerFire = true;

			go.transform.Rotate (90, 0, 0);
			bombFired++;
			Constant.getSoundManager ().playSound (Constant.Sounds.FIRE3);
			startBombFlash ();
		}
	}

	/// <summary>
	/// Like fireBomb() but with the given rotation. It also passes bombLayerMask to the BombScript
	/// and freezes all rigidbody rotation, so physics does not turn the bomb away from the
	/// orientation set here.
	/// </summary>
	public void fireBomb(Quaternion rot)
	{
		print ("firing bomb");
		
		if (bombFired < BombCount) {
						int bombIndex = (int)PlayerPreferenceManager.GetSelectedBomb();

			GameObject go = (GameObject) Instantiate (bombPrefabs [bombIndex], transform.position, rot);
						BombScript bs = go.GetComponentInChildren<BombScript> ();
						bs.TriggerFire = true;

						bs.layerMask = bombLayerMask;
						go.transform.Rotate (90, 0, 0);
						bs.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ; 
						bombFired++;
						Constant.getSoundManager ().playSound (Constant.Sounds.FIRE3);
						startBombFlash ();
		}
	}

	public LayerMask bombLayerMask;
	/// <summary>
	/// Set while bombFlash runs; startBombFlash will not start a second one, so bombs fired during
	/// a flash do not extend it.
	/// </summary>
	bool isFlashing;

	void startBombFlash()
	{
		if (!isFlashing) {
			isFlashing = true;
			StartCoroutine (bombFlash ());
		}
	}

	IEnumerator bombFlash()
	{
		// Expects a GameObject named Root with a child named Directional light that holds a Light.
		Light directLight = GameObject.Find ("Root").transform.FindChild ("Directional light").GetComponent<Light>();
		float origIntensity = directLight.intensity;
		
		// Example: going from 0.3 up to 0.7 at 1.4 per second takes about 0.29 seconds, and the
		// same back down. If the light already starts at or above the maximum, this loop is
		// skipped and the next one ends at once.
		while (directLight.intensity < bombMaxGlowIntesity)
		{
			directLight.intensity += bombGlowIntensitySpeed * Time.deltaTime;
			yield return null;
		}
		
		yield return null;
		
		while (directLight.intensity > origIntensity)
		{
			directLight.intensity -= bombGlowIntensitySpeed * Time.deltaTime;
			yield return null;
		}
		
		// Restores the exact starting value, since the last downward step can go below it.
		directLight.intensity = origIntensity;

		isFlashing = false;
	}

	void Update()
	{

	}
	//set the player's boundaries
	public void setMovement(float pX, float pY)
	{
		// Adds the offsets to the local position and clamps each axis to minPosLimits and
		// maxPosLimits, keeping z. Example: x 4 with pX 3 and a maximum x of 5 ends at 5.
		Vector3 temp_pos = base.gameObject.transform.localPosition;
		float newX = temp_pos.x + pX;
		float newY = temp_pos.y + pY;
		//noOut of bound movemnt
		if (newX < minPosLimits.x)
		{
			newX = minPosLimits.x;
		}else if (newX >= maxPosLimits.x)
		{
			newX = maxPosLimits.x;
		}
		
		if(newY < minPosLimits.y)
		{
			newY = minPosLimits.y;
		}else if (newY >= maxPosLimits.y)
		{
			newY = maxPosLimits.y;
		}
		base.gameObject.transform.localPosition = new Vector3(newX, newY, temp_pos.z);
	}
	
	public void MovePlayer(Vector3 pos)
	{
		// Sets the world position first, then forces local z to -10, so the final z comes from
		// that value rather than from pos.z.
		base.gameObject.transform.position = new Vector3(pos.x, pos.y, pos.z);
		Vector3 w = base.gameObject.transform.localPosition;
		base.gameObject.transform.localPosition = new Vector3(w.x, w.y, -10);
	}
	//move the plane to the said position
	public void MoveTo(Vector3 pos)
	{
		// Tweens over 0.1 seconds toward pos, with z replaced by -10.
		Vector3 temp_pos = new Vector3(pos.x, pos.y, -10);
		iTween.MoveTo(base.gameObject, temp_pos, 0.1f);
	}
	
	public void pickUpUpgrade(DTO.Pickup mPickUp)
	{
		// Secondary weapon pickups are handled by their weapon type and skip the mType switch;
		// other secondary types do nothing.
		if (mPickUp.isSecondaryWeaponUpgrade)
		{
			if (mPickUp.mSecondaryWeaponType == Constant.Player_Secondary_Weapon_Type.Shield)
			{
				base.gameObject.GetComponent<PlayerCollisionScript>().enableSheild();
			}else if (mPickUp.mSecondaryWeaponType == Constant.Player_Secondary_Weapon_Type.Bomb)
			{
				// Records the bomb as bought through PreferenceManager; BombCount is not changed
				// here.
				PreferenceManager.SetWeaponBought(Constant.Player_Secondary_Weapon_Type.Bomb,1);
			}
			else
			{
				
			}
			
		}else
		{
			Debug.Log(">>>>>>>>>    >>>....." + mPickUp.mType.ToString());
			// Pickup types not listed here do nothing.
			switch (mPickUp.mType)
			{
			case Constant.PICK_UP.Bullet_Count:
				mCannon.upgrade(mPickUp);
				break;
			case Constant.PICK_UP.Cash:
				PreferenceManager.addCash(mPickUp.mValue);
				
				break;
			case Constant.PICK_UP.Coins:
				PreferenceManager.addCoins(mPickUp.mValue);
				
				break;
			case Constant.PICK_UP.Health:
				// healthUpgradePercentage is a percentage, so the default 20 is passed as 0.2.
				base.gameObject.GetComponent<PlayerCollisionScript>().upgradeHealth(healthUpgradePercentage/100f);
				hudHandler.PickUpHealth();
				break;
			case Constant.PICK_UP.Bomb:
				// Only the HUD is told; BombCount and bombFired are not changed here.
				hudHandler.PickUpBomb();
				break;
			case Constant.PICK_UP.Shield:

				// With no active shield the pickup turns it on; otherwise it goes to the HUD.
				if(base.GetComponent<PlayerCollisionScript>().getCurrentSheild() <= 0)
				{
					base.GetComponent<PlayerCollisionScript>().enableSheild();
				}
				else
				{
					hudHandler.PickUpShield();
				}
				break;
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Any value not listed falls back to the same name as Heli1.
	/// </summary>
	public static string GetPlaneSpriteName(Constant.PlayerPlane mPlane)
	{
		switch (mPlane)
		{
		case Constant.PlayerPlane.Heli1:
			return "player";
		case Constant.PlayerPlane.Heli2:
			return "player_02U1";
		case Constant.PlayerPlane.Heli3:
			return "player_02U2";
		case Constant.PlayerPlane.Heli4:
			return "player_02U3";
		default:
			return "player";
		}
		
	}
}
