/*
 * Runs the helicopter HUD. Each of four weapons has a coroutine, polled every frame, that fires
 * while its button flag is set and ammo remains, then refreshes a gauge that tweens back to full
 * after the clip empties. The button handlers only set flags and start cooldowns. Update advances
 * the cooldown bars and moves the camera along Z. Start must size the clips, fill the ammo and
 * bind the gauges before any firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Copter3DHUDHandler : MonoBehaviour
{
	public NewCameraController cameraController;
	
	public ReloadAbleCannonAttributes bulletCannon;
	
	public Transform bulletBase;
	
	Transform[] bulletsUI;
	
	public ReloadAbleCannonAttributes AirstrikeCannon;
	
	public Transform AirStrikeBase;
	
	Transform[] AirstrikeUI;
	
	
	
	public ReloadAbleCannonAttributes rocketCannon;
	
	public Transform rocketBase;
	Transform[] rocketsUI;
	public ReloadAbleCannonAttributes MissileCannon;
	
	public Transform MissileBase;
	
	Transform[] MissilesUI;
	
	
	public TextMesh score;

	
	public GameObject TapToPlay;
	
	public Radar radar;

	/// <summary>
	/// These are cooldown gates: a press clears the flag and zeroes the matching timer, and Update
	/// sets the flag again once the timer reaches its limit.
	/// </summary>
	private bool canFireAircraft = true;

	private bool canFireMissile = true;

	private float reloadTimeMissile = 20;
	private bool canFireRocket = true;
	
	private float reloadTimeRocket = 20;
	
	

	
	private float reloadTimeAircraft = 20;
	
	
	
	void Start ()
	{
		PreferenceManager.NumberOfTimesGameIsPlayed++;
		
			Debug.Log("Mopub: request admob interstitial called");
			AdManager.LoadMopub();

				  TapdaqAdManagerU4.LoadCP(Constant.CURRENT_LVL);

		//*******************BULLETS-CODE------------------------------------------
		InitializeUI(ref bulletsUI, bulletCannon.clipSize,bulletBase);
		bulletCannon.currentCount = bulletCannon.clipSize;
		UpdateValuesForCannon(bulletCannon,bulletsUI);
		// Each weapon loop waits its cannon's rateOfFire between shots and fires only while
		// CanFire holds; OnEnable restarts these loops after a disable.
		StartCoroutine(genericDelayedRepleatedEventCaller(bulletCannon.rateOfFire,()=>{return CanFire(bulletCannon);},FireBulllet));


		//**********MISSILE-CODE------------------------
		
		InitializeUI(ref MissilesUI, MissileCannon.clipSize,MissileBase);
		MissileCannon.currentCount = MissileCannon.clipSize;
		UpdateValuesForCannon(MissileCannon,MissilesUI);
		StartCoroutine(genericDelayedRepleatedEventCaller(MissileCannon.rateOfFire,()=>{return CanFire(MissileCannon);},FireMissile));
		//**************************
		
		
		
		
		//*******************AIRSTRIKE-CODE------------------------------------------
		InitializeUI(ref AirstrikeUI, AirstrikeCannon.clipSize,AirStrikeBase);
		// Ties the airstrike gauge refill to rateOfFire, the same span Update uses for the
		// aircraft cooldown (15 s by default).
		AirstrikeCannon.reloadTime =  rateOfFire;
		AirstrikeCannon.currentCount = AirstrikeCannon.clipSize;
		UpdateValuesForCannon(AirstrikeCannon,AirstrikeUI);
		
		StartCoroutine(genericDelayedRepleatedEventCaller(AirstrikeCannon.rateOfFire,()=>{return CanFire(AirstrikeCannon);},FireAirCraft));
		
		//************************************************************
		
		
		//************ROCKET-CODE-------------------------------------------
		
		switch (PlayerPreferenceManager.GetSelectedRocket()) {
				
		// Clip size follows the selected rocket tier, e.g. EXPERT gives 40 and any other value
		// gives 20; it must be set before InitializeUI and the ammo fill.
		case WorkshopUIManager.RocketType.STARTER:
				
			rocketCannon.clipSize = 25;
				
			break;
				
		case WorkshopUIManager.RocketType.INTERMEDIATE:
				
			rocketCannon.clipSize = 30;
				
			break;
				
		case WorkshopUIManager.RocketType.ADVANCED:
				
			rocketCannon.clipSize = 35;
				
			break;
				
		case WorkshopUIManager.RocketType.EXPERT:
				
			rocketCannon.clipSize = 40;
				
			break;
				
		default:
			rocketCannon.clipSize = 20;
			break;
		}
		
		InitializeUI(ref rocketsUI, rocketCannon.clipSize,rocketBase);
		
		rocketCannon.currentCount = rocketCannon.clipSize;
		UpdateValuesForCannon(rocketCannon,rocketsUI);
		StartCoroutine(genericDelayedRepleatedEventCaller(rocketCannon.rateOfFire,()=>{return CanFire(rocketCannon);},FireRocket));
		
		//****************************************
		
		radar.gameObject.SetActive(false);
		wasDisabled = false;
		
		
	}
	
	/// <summary>
	/// Set by OnDisable. Deactivating the GameObject stops its coroutines, so OnEnable relaunches
	/// the four loops only after that. On the first enable, which runs before Start, it is still
	/// false, and Start launches the loops itself.
	/// </summary>
	bool wasDisabled;
	
	void OnEnable()
	{
		if(wasDisabled)
		{
			StartCoroutine(genericDelayedRepleatedEventCaller(bulletCannon.rateOfFire,()=>{return CanFire(bulletCannon);},FireBulllet));
			
			StartCoroutine(genericDelayedRepleatedEventCaller(rocketCannon.rateOfFire,()=>{return CanFire(rocketCannon);},FireRocket));
			
			StartCoroutine(genericDelayedRepleatedEventCaller(AirstrikeCannon.rateOfFire,()=>{return CanFire(AirstrikeCannon);},FireAirCraft));
			StartCoroutine(genericDelayedRepleatedEventCaller(MissileCannon.rateOfFire,()=>{return CanFire(MissileCannon);},FireMissile));
			wasDisabled = false;
		}
		
		
	}
	
	void OnDisable()
	{
		
		wasDisabled = true;
		
	}
	
	public tk2dUIProgressBar AirCraftreloadBar;
	public tk2dUIProgressBar MissileloadBar;
	public tk2dUIProgressBar RocketloadBar;
	public tk2dUIProgressBar CannonLoadBar;
	public void AircraftButton()
	{
		// Ignored during the cooldown. A press calls fireAircraft on every Player-tagged object,
		// then raises the airstrike flag so its loop runs FireAirCraft, which empties the gauge
		// into a reload.
		if(!canFireAircraft) {
			return ;}
		
		if(PreferenceManager.GetAirStrikeTutorial()==0)
		{
			Constants.AirStrikePressed = true;
			PreferenceManager.SetAirStrikeTutorial();
		}
		
		canFireAircraft = false;
		
		reloadTimeAircraft = 0;
		
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject obj in objs)
		{
			obj.GetComponent<NewHelicopterController>().fireAircraft();
		}
		
		AirstrikeCannon.isFireButtonPressed = true;
		
	}
	
	void FireAirstrikeStop()
	{
		AirstrikeCannon.isFireButtonPressed =false;
	}
	
	
	public void recalibrate()
	{
		GameObject.FindGameObjectWithTag("CameraHolder").GetComponent<NewCameraController>().recalibrate();
		GameObject.FindGameObjectWithTag("CameraHolder").GetComponent<NewCameraController>().LevelStarted = true;
		TapToPlay.SetActive(false);
		radar.gameObject.SetActive(true);
	}
	
	void InitializeUI(ref Transform[] ui,int count,Transform b )
	{
		// Only slot 0 is filled, with the base's first child, and UpdateCountUI reads that slot
		// alone, so count only sets the array length.
		ui = new Transform[count];
		ui[0] = b.GetChild(0);
		
	}
	
	
	void UpdateCountUI(Transform[] ui,float n)
	{
		
		// A gauge that is inactive in the hierarchy is skipped and keeps its last value.
		if(ui[0].gameObject.activeInHierarchy) {
			ui[0].GetComponent<tk2dUIProgressBar>().Value = n;
		}
		
		
	}
	
	void FireBulletsStart()
	{
		bulletCannon.isFireButtonPressed =true;
	}
	
	void FireBulletsStop()
	{
		bulletCannon.isFireButtonPressed =false;
	}
	
	
	void FireRocketsStart()
	{
		
		rocketCannon.isFireButtonPressed =true;
	}
	
	void FireRocketsStop()
	{
		rocketCannon.isFireButtonPressed =false;
	}
	
	
	
	//-------Missile
	
	void   FireMissileStart()
	{
		if(!canFireMissile) {
			return ;}
		
		if(PreferenceManager.GetMissileTutorial()==0)
		{
			Constants.MissilePressed = true;
			PreferenceManager.SetMissileTutorial();
		}
		
		reloadTimeMissile = 0;
		canFireMissile = false;
		
		MissileCannon.isFireButtonPressed = true;
	}
	
	void FireMissileStop()
	{
		MissileCannon.isFireButtonPressed =false;
	}
	
	void FireMissile()
	{
		cameraController.fireMissile();
		// Zeroing the count makes every missile shot empty the clip, so a full reload tween starts
		// and CanFire stays false until it ends.
		MissileCannon.currentCount =0;
		UpdateValuesForCannon(MissileCannon,MissilesUI);
	}
	void FireBulllet()
	{
		cameraController.fireBullet();
		bulletCannon.currentCount--;
		UpdateValuesForCannon(bulletCannon,bulletsUI);

		CannonLoadBar.Value =(float) bulletCannon.currentCount / (float) bulletCannon.clipSize;

	}
	
	void FireRocket()
	{
		// The loop may call this every rocket rateOfFire, but this gate allows one rocket per
		// rateOfFireRocket seconds, and a blocked call spends no ammo.
		if(!canFireRocket) {
			return ;}
		
		if(PreferenceManager.GetRocketTutorial()==0)
		{
			Constants.RocketPressed = true;
			PreferenceManager.SetRocketTutorial();
		}
		
		reloadTimeRocket = 0;
		canFireRocket = false;
		
		
		
		
		cameraController.fireRocket();
		rocketCannon.currentCount--;
		UpdateValuesForCannon(rocketCannon,rocketsUI);
	}

	void FireAirCraft()
	{
		// Only empties the airstrike gauge to start its reload; the strike itself is launched from
		// AircraftButton.
		AirstrikeCannon.currentCount =0;
		UpdateValuesForCannon(AirstrikeCannon,AirstrikeUI);
	}
	void UpdateValuesForCannon(ReloadAbleCannonAttributes cannon,Transform[] ui)
	{
		// An empty clip tweens the gauge from 0 to 1 over reloadTime and then refills to clipSize.
		// Meanwhile currentCount stays 0, which keeps CanFire false. Otherwise the gauge shows the
		// remaining share, e.g. 7 of 10 gives 0.7.
		if(cannon.currentCount<=0)
		{
			LeanTween.value(gameObject, (float val)=>{UpdateCountUI(ui,val);},0, 1 ,cannon.reloadTime).setOnComplete((object obj)=>{
				
				cannon.currentCount = cannon.clipSize;


				CannonLoadBar.Value =(float) bulletCannon.currentCount / (float) bulletCannon.clipSize;

				UpdateCountUI(ui,(float)cannon.currentCount/(float)cannon.clipSize);
			});
		}
		else
		{
			UpdateCountUI(ui,(float)cannon.currentCount/(float)cannon.clipSize);
		}
		
	}
	
	
	
	
	bool CanFire(ReloadAbleCannonAttributes cannon)
	{
		return (cannon.isFireButtonPressed && cannon.currentCount>0);
	}
	
	
	/// <summary>
	/// Yields before each check. Time builds up only while it is below the delay. Once the delay is
	/// reached, the action fires on the first frame shouldCall is true and the timer restarts. At
	/// 0.3 s and 60 fps that is roughly 20 frames per shot.
	/// </summary>
	IEnumerator genericDelayedRepleatedEventCaller(float delayPerCall,System.Func<bool> shouldCall, System.Action eventToCall)
	{
		float t = 0;
		while(true)
		{
			yield return null;
			if(t>=delayPerCall)
			{
				if(shouldCall())
				{
					t=0;
					if(eventToCall!=null)
						eventToCall();
				}
				
			}
			else {
				t+=Time.deltaTime;}
			
		}
	}
	
	/// <summary>
	/// Per-weapon settings edited in the Inspector; the flag and the ammo count are hidden because
	/// they are set at runtime.
	/// </summary>
	[System.Serializable]
	public class ReloadAbleCannonAttributes
	{
		[HideInInspector]
		public bool isFireButtonPressed = false;
		public float rateOfFire = 0.3f;
		
		public float reloadTime= 3f;
		
		public int clipSize = 10;
		
		[HideInInspector]
		public int currentCount = 10;
		
	}
	
	
	//*************** New Code ---------------
	
	int state = 0;//-1 Back,0 Stop,1 Forward
	
	public float speed = 1;
	public float rateOfFire = 15;

	public float rateOfFireMissile = 10f;


	public float rateOfFireRocket = 5f;
	
	void   OnForwardDown()
	{
		
		state = 1;
		
	}
	
	void   OnButtonUp()
	{
		
		state = 0;
		
	}
	
	
	void  OnBackwardDown()
	{
		state = -1;
		
	}
	
	
	
	
	void Update ()
	{
		// Cooldowns advance with scaled time. The bar ratio is written only up to 1, e.g. 6 s into
		// a 15 s cooldown shows 0.4, and the weapon unlocks when the timer reaches the limit.
		if(!canFireAircraft){
			reloadTimeAircraft += Time.deltaTime;
			
			if(reloadTimeAircraft / rateOfFire<=1)
			{
				AirCraftreloadBar.Value = reloadTimeAircraft / rateOfFire;
			}
			
			
			if(reloadTimeAircraft>=rateOfFire)
				canFireAircraft = true;
			
		}  
		
		
		if(!canFireMissile){
			reloadTimeMissile += Time.deltaTime;
			
			if(reloadTimeMissile / rateOfFireMissile<=1)
			{
				MissileloadBar.Value = reloadTimeMissile / rateOfFireMissile;
			}
			if(reloadTimeMissile>=rateOfFireMissile)
				canFireMissile = true;
			
		}  
		
		
		if(!canFireRocket){
			reloadTimeRocket += Time.deltaTime;
			
			if(reloadTimeRocket / rateOfFireRocket<=1)
			{
				RocketloadBar.Value = reloadTimeRocket / rateOfFireRocket;
			}
			
			if(reloadTimeRocket>=rateOfFireRocket)
				canFireRocket = true;
			
		}  
		
		
		// The step is speed per second, signed by state, and 0 is still passed when idle.
		if(state == 1){
			cameraController.moveCameraOnZ( speed * Time.deltaTime);
		}  else if(state == -1){
			cameraController.moveCameraOnZ((-speed) * Time.deltaTime);
		}  else{
			cameraController.moveCameraOnZ(0);
		}
		
	}
	
}
