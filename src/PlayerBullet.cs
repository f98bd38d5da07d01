/*
 * Moves a projectile along one of several paths, each run by a coroutine that loops once per frame
 * and yields Constant._sync between steps: a straight shot along local up or local forward, a
 * laser that holds its place, a 2D homing shot that turns by a capped angle per second, a 3D
 * homing rocket that first detaches and then steers by slerping its forward vector, and a looping
 * quadratic Bezier curve. Each public launcher sets rotation or target state and then starts its
 * coroutine, so the method the caller picks decides the path. Start sets player damage from the
 * selected rocket or cannon upgrade. Trigger callbacks and Update shrink and regrow a resizing
 * laser against enemies, and OnImpact spawns a pooled hit effect.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Runtime;
using System.Collections.Generic;
using DTO;
using AssemblyCSharp;

public class PlayerBullet: Entity
{
	public float Z_SPEED = 15;
	/// <summary>
	/// How far the bullet's world z may drift from BULLET_Z before shoot and followShot add a
	/// per-frame depth correction.
	/// </summary>
	public float Z_DISTANCE = 10;
	public const float DEFAULT_DAMAGE = 10;
	/// <summary>
	/// Depth that the laser and curve shots are placed at, and the reference for the drift check.
	/// </summary>
	private float BULLET_Z = -5;
	float X_SPEED = 15;
	float Y_SPEED = 10;
	/// <summary>
	/// Scales every per-frame distance in shoot, shoot3D, shootLaser and followShot; for example, a
	/// straight shot with pSpeed 1 moves 80 units per second.
	/// </summary>
	float SPEED_MULTIPLIER = 80;
	
	GameObject TargetPlane;
	public UnityEngine.Vector2 min {get; set;}
	public UnityEngine.Vector2 max {get; set;}
	
	public float acceleration;
	
	/// <summary>
	/// Turn rate: degrees per second in followShot, and a slerp factor per second in followShot3D,
	/// where 0 keeps the current heading.
	/// </summary>
	private float tolerance = 1;
	public float DAMAGE = DEFAULT_DAMAGE;
	public int coinValue = 1;
	
	private BulletMetaInfo metaInfo;
	private bool isEnemyBullet = false;
	private int YDirectionalMultipliar = 1;
	public bool isPlayerBullet = false;
	
	public bool isLaser = false;
	public bool isSecondaryLazer = false;
	public bool isBlackWaveBullet = false;
	
	public bool isRocket = false;

	public bool shouldResizeLazer = false;
	private float RecycleDistance = 1500;
	/// <summary>
	/// Set in Start to the first child renderer tagged Rocket; if no child has that tag it stays
	/// null.
	/// </summary>
	private Renderer bulletRenderer;
	private Transform BossLevelCenter;
	private float lastAngle;

	[Range(0,1)]
	public float volume = 1.0f;

	public bool isFlameThrower = false;
	public tk2dSprite burningAnimPrefab;

	public bool canConvertToCoin = false;
	public bool isCoin = false;

	public bool audioOverride = false;
	public AudioClip audioClip;
	/// <summary>
	/// Out of bounds means the tagged renderer is no longer visible to any camera; with no tagged
	/// renderer the bullet always counts as in bounds.
	/// </summary>
	public override bool isOutOfBound()
	{
		return (bulletRenderer != null) && !bulletRenderer.isVisible; 
	}

	// Use this for initialization
	void Start ()
	{
		var rendererChildren = GetComponentsInChildren<Renderer>();
		foreach(var _renderer in rendererChildren)
		{
			if(_renderer.gameObject.tag.Equals("Rocket"))
			{
				bulletRenderer = _renderer;
				break;
			}
		}
		min = minPosLimits; 
		max = maxPosLimits;

		// PlayerSprite is static, so the lookup runs only until one bullet finds the player, and
		// later bullets reuse it.
		if(PlayerSprite == null) 
		{
			var player = FindObjectOfType<PlayerEntity>();
			if(player != null)
			{
				PlayerSprite = player.gameObject;
			}
		}

		if(isPlayerBullet)
		{
			if(isRocket)
			{
				var divisor  =7.5f;
				// Rocket damage is 10 plus attack divided by 7.5, so an attack of 30 gives 14.
				DAMAGE = DEFAULT_DAMAGE + (PlayerPreferenceManager.GetRocketAttack(PlayerPreferenceManager.GetSelectedRocket())/ divisor);
			}
			else
			{
				var divisor = 30f;
				// Cannon damage starts from 2 rather than DEFAULT_DAMAGE, so an attack of 60 gives
				// 4.
				DAMAGE = 2 + (PlayerPreferenceManager.GetCannonAttack(PlayerPreferenceManager.GetSelectedCannon())/divisor);

			}
		}


	}
		
	public void setAngleAndShoot(float pSpeed, float pAngle)
	{
		// Tilts the bullet about local x so that shoot, which moves along local up, travels at
		// that angle.
		transform.localRotation = Quaternion.Euler(-1 * pAngle, 0, 0);
		StartCoroutine(shoot(pSpeed, 0));
	}

	public void setAngleAndShoot(float pSpeed, Transform pAngle)
	{
		// Without braces only the assignment is conditional: the caller's transform is pitched to
		// 270 for player bullets outside boss and sea levels, and the bullet copies its rotation
		// in every case.
		if(isPlayerBullet)
		    if(!Constant.IS_BOSS_LEVEL)
		        if(!Constant.IsSeaLevel)
        pAngle.rotation = Quaternion.Euler(pAngle.eulerAngles.SetX(270));
        this.transform.rotation = pAngle.rotation;
		StartCoroutine(shoot3D(pSpeed, 0));
	}

	public void  setAngleAndShootLaser(float pAngle)
	{
		transform.localRotation = Quaternion.Euler(0, 0, pAngle);	
		var currentLocalPosition = this.transform.localPosition;
		// Pins the laser to BULLET_Z depth; shootLaser is then given zero speeds, so the laser
		// keeps its local position.
		this.transform.localPosition = new Vector3(currentLocalPosition.x, currentLocalPosition.y, BULLET_Z);
		StartCoroutine(shootLaser(0, 0));
	}
	
	
	public void startFollowShot(GameObject pTarget, float speed, float tol)
	{
		TargetPlane = pTarget;
		X_SPEED = speed;
		Y_SPEED = speed;
		// Sets the first heading and lastAngle, which followShot turns from.
		calculateProjectile ();
		tolerance = tol;
		StartCoroutine(followShot());
	}

	public void startFollowShot3D(GameObject pTarget, float speed, float tol)
	{
		tolerance = tol; 

		if(!isPlayerBullet)
		{
			tolerance = tol; 
		}

		else if (isRocket)
		{
			// Player MISSILE and ADVANCED rockets fly straight with tolerance 0 and home with tol
			// only when the target is over 100 units away in z, or over 20 in y on sea levels.
			if(PlayerPreferenceManager.GetSelectedRocket() == WorkshopUIManager.RocketType.MISSILE || PlayerPreferenceManager.GetSelectedRocket() == WorkshopUIManager.RocketType.ADVANCED)
			{
				tolerance = 0f;
				if(!Constant.IsSeaLevel && pTarget != null)
				{
					if(Mathf.Abs(pTarget.transform.position.z - transform.position.z) > 100f)
					{
						tolerance = tol;
					}
				}

				if(Constant.IsSeaLevel && pTarget != null)
				{
					if(Mathf.Abs(pTarget.transform.position.y - transform.position.y) > 20f)
					{
						tolerance = tol;
					}
				}
			}
		}


		TargetPlane = pTarget;
		StartCoroutine(followShot3D(speed));
	}
	
	IEnumerator shoot(float pX, float pY)
	{
		while (true) 
		{
			yield return new WaitForEndOfFrame();
			gameObject.transform.Translate (Vector3.up * pX * Time.deltaTime * SPEED_MULTIPLIER);
			// Once depth drifts past Z_DISTANCE, the bullet is also pushed along local forward at
			// 80 units per second.
			if (Mathf.Abs (BULLET_Z - transform.position.z) > Z_DISTANCE) {
				gameObject.transform.Translate (Vector3.forward * Time.deltaTime * SPEED_MULTIPLIER);
			}
			if(isOutOfBound ()){
				this.Recycle();
			}
			yield return Constant._sync(this);
		}
	}

	IEnumerator shoot3D(float pX, float pY)
	{
		while (true) 
		{
			yield return new WaitForEndOfFrame();
			gameObject.transform.Translate (Vector3.forward * pX * Time.deltaTime * SPEED_MULTIPLIER);
			if(isOutOfBound ()){
				this.Recycle();
				// Unlike the other loops, this one ends after recycling.
				break;
			}
			yield return Constant._sync(this);
		}
	}

	IEnumerator shootLaser(float pX, float pY)
	{
		while (true) 
		{
			yield return new WaitForEndOfFrame();
			// With the zero speeds from setAngleAndShootLaser, this translation moves nothing.
			gameObject.transform.Translate (new Vector3 (pX * Time.deltaTime * SPEED_MULTIPLIER, pY * Time.deltaTime * SPEED_MULTIPLIER, 0));
			yield return Constant._sync(this);
		}
	}
	
	IEnumerator followShot()
	{
		while(true)
		{
			if(isOutOfBound ()){
				this.Recycle();
			}
			yield return new WaitForEndOfFrame();
			// Moves along local x, which the z rotation below turns toward the target.
			gameObject.transform.Translate (new Vector3 (X_SPEED * Time.deltaTime * SPEED_MULTIPLIER, 0, 0));
			if (Mathf.Abs (BULLET_Z - transform.position.z) > Z_DISTANCE) {
				gameObject.transform.Translate (Vector3.back * Time.deltaTime * SPEED_MULTIPLIER);
			}
			if (TargetPlane != null)
			{
				// getAngle is converted from radians. MoveTowardsAngle turns by at most tolerance
				// times deltaTime degrees the short way round; for example, tolerance 90 at 60 fps
				// allows 1.5 degrees per frame.
				float angle = Constant.getAngle (TargetPlane.transform.position, transform.position);
				float currentAngle = Mathf.MoveTowardsAngle (lastAngle, angle * Mathf.Rad2Deg, tolerance* Time.deltaTime);
				transform.localRotation = Quaternion.Euler (0, 0, currentAngle);
				lastAngle = currentAngle; 
			}
			yield return Constant._sync(this);
		}
	}

    /// <summary>
    /// Shadowed inside followShot3D by its parameter; Update uses this field as the laser regrowth
    /// rate of 20 scale units per second.
    /// </summary>
    float speed = 20;

    private float DetachSpeed = 200;
    private float RotationSpeed = 30;
	private float DetachDistance = 50;
	/// <summary>
	/// In the detach phase the rocket starts at DetachSpeed and gains DetachSpeedIncFactor per
	/// second until it is DetachDistance from launch; sea levels overwrite all three with a tenth
	/// of their values.
	/// </summary>
	private float DetachSpeedIncFactor = 1600;
	private IEnumerator followShot3D(float speed)
	{
		if(Constant.IsSeaLevel)
		{
			DetachSpeed = 20f;
			DetachDistance = 5f;
			DetachSpeedIncFactor = 160;
			// Sea-level rockets also home 25 times faster.
			speed *= 25;
		}
		float detachSpeed = DetachSpeed;
        if(isPlayerBullet)
        {
            Vector3 initialPosition = transform.position;
            // Player rockets launch along the player's up direction, then have their pitch forced
            // to 270, or to 0 at sea.
            transform.rotation = Quaternion.LookRotation(PlayerSprite.transform.up);
			if(!Constant.IsSeaLevel)
				transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.SetX(270));
			else
				transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.SetX(0));

			while(Vector3.Distance(initialPosition, transform.position) < DetachDistance)
            {
                // Speed is raised before it is used: at 60 fps the first frame moves (200 +
                // 1600/60) / 60, about 3.8 units.
                transform.Translate(Vector3.forward * Time.deltaTime * (detachSpeed += DetachSpeedIncFactor* Time.deltaTime));
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
			Vector3 initialPosition = transform.position;
            // Enemy rockets need a target at launch, since they face it before detaching.
            transform.rotation =Quaternion.LookRotation(TargetPlane.transform.position - this.transform.position);
			while(Vector3.Distance(initialPosition, transform.position) < DetachDistance)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * (detachSpeed += DetachSpeedIncFactor* Time.deltaTime));
                yield return new WaitForEndOfFrame();
            }
        }

		bool isDirectedTowardsGround = false;
		var lastPosition =this.transform.position; 
		var tankManager = FindObjectOfType<BossTankManager>();

		while (true) 
		{
			if (isOutOfBound ()) 
			{

				this.Recycle();
			}
			yield return new WaitForEndOfFrame ();

			// Homing: turn forward a deltaTime times tolerance fraction of the way toward the
			// target, look at that point, then advance at speed.
			if (TargetPlane != null && TargetPlane.tag.Equals ("enemy")) {
				Vector3 targetLookAtPoint = (TargetPlane.transform.position - this.transform.position);
				targetLookAtPoint.Normalize ();
				targetLookAtPoint = Vector3.Slerp (this.transform.forward, targetLookAtPoint, Time.deltaTime * tolerance);
				targetLookAtPoint = targetLookAtPoint + this.transform.position;
				transform.LookAt (targetLookAtPoint);

				transform.Translate (Vector3.forward * speed * Time.deltaTime);

				var thresHoldToDetectGroundShot = 200f;
				// Ground-shot check, done at most once per flight: a target over 200 units from
				// the player in z, or 60 in y at sea, raises the max limit's y by 1000 and
				// multiplies speed by 1.5, or by 3 at sea.
				if (!Constant.IsSeaLevel && !isDirectedTowardsGround && isPlayerBullet) {
					if (Mathf.Abs (TargetPlane.transform.position.z - PlayerSprite.transform.position.z) > thresHoldToDetectGroundShot) {
						maxPosLimits = maxPosLimits.IncrementY (1000f);
						isDirectedTowardsGround = true;
						speed *= 1.5f;
					}
				}

				if(Constant.IsSeaLevel)
				{
					thresHoldToDetectGroundShot = 60f;
				}
				if (Constant.IsSeaLevel && !isDirectedTowardsGround && isPlayerBullet) {
					if (Mathf.Abs (TargetPlane.transform.position.y - PlayerSprite.transform.position.y) > thresHoldToDetectGroundShot) {
						maxPosLimits = maxPosLimits.IncrementY (1000f);
						isDirectedTowardsGround = true;
						speed *= 3;
					}
				}

				// Once a ground shot passes the target's depth, or drops below its height at sea,
				// the target is cleared and the rocket flies straight.
				if (!Constant.IsSeaLevel && isDirectedTowardsGround) {
					if (this.transform.position.z > TargetPlane.transform.position.z) {
						TargetPlane = null;
					} 
				}

				if (Constant.IsSeaLevel && isDirectedTowardsGround) {
					if (this.transform.position.y < TargetPlane.transform.position.y) {
						TargetPlane = null;
					} 
				}
			} else {
				if(isPlayerBullet)
				{
					transform.Translate (Vector3.forward * speed * Time.deltaTime);
				}
				else
				{
					// Enemy rockets land here because their target is not tagged enemy. They
					// re-read speed from BossTankManager each frame, and tolerance falls by 1 per
					// second until it is no longer positive, so the homing weakens.
					Vector3 targetLookAtPoint = (TargetPlane.transform.position - this.transform.position);
					targetLookAtPoint.Normalize ();

					speed = tankManager.GetFollowRocketSpeed(Constant.CURRENT_LVL);

					if(tolerance > 0)
					{
						tolerance -= Time.deltaTime;
					}

					targetLookAtPoint = Vector3.Slerp (this.transform.forward, targetLookAtPoint, Time.deltaTime * tolerance);
					targetLookAtPoint = targetLookAtPoint + this.transform.position;
					transform.LookAt (targetLookAtPoint);

					transform.Translate (Vector3.forward * speed * Time.deltaTime);
				}

			}

		
			yield return Constant._sync(this);
		}
	}

	/// <summary>
	/// Shared by every bullet; followShot3D uses it as the player's position and launch direction.
	/// </summary>
	static GameObject PlayerSprite;
	private void calculateProjectile ()
	{
		// With no target, the follow shot points at 90 degrees about z.
		if (TargetPlane == null) {
			transform.localRotation = Quaternion.Euler (0, 0, 90);
			return;
		}
		var parentObject = GameObject.Find ("View");
		float rotationOfParentObject = 0;
		if (parentObject != null) {
			rotationOfParentObject = parentObject.transform.rotation.eulerAngles.z;
		}

		// Player rockets start at 90 degrees plus the z rotation of the object named View, but
		// lastAngle records only 90, so followShot's turning starts from 90.
		if(isPlayerBullet && isRocket)
		{
			float constantRotation = 90;
			transform.localRotation = Quaternion.Euler (0, 0, constantRotation + rotationOfParentObject);
			lastAngle = constantRotation;
		}
		else
		{
			float angle = Constant.getAngle (TargetPlane.transform.position, transform.position);
			float currentAngle = Mathf.Rad2Deg * angle;
			transform.localRotation = Quaternion.Euler (0, 0, currentAngle);
			lastAngle = currentAngle;
		}
	}

	public Transform OnImpactEffect;
	public Transform OnImpactEffectS;

	#region Bezier Curve

	float CurveX, CurveY;
	Vector2 InitPoint, ControlPoint, EndPoint;
	/// <summary>
	/// Only BezierTime starts at 10, so on curveShot's first frame it is at least 1, resets to 0,
	/// and the bullet starts at InitPoint.
	/// </summary>
	float BezierSpeed, BezierTime = 10;
	float StartPointX = 150, StartPointY = 100;
	float ControlPointX = 120, ControlPointY = 150;
	float EndPointX = 100, EndPointY = 100;
	bool inCollider = false;
	public void setCurveAndShoot(Vector2 initPos,Vector2 controlPos,Vector2 endPos, float bSpeed)
	{
		this.InitPoint = initPos;
		this.ControlPoint = controlPos;
		this.EndPoint = endPos;
		// For example, a bSpeed of 50 advances the curve parameter by 1 per second, so one pass
		// takes a second.
		this.BezierSpeed = bSpeed / 50;
		StartCoroutine (curveShot ());
		
	}

	IEnumerator curveShot()
	{
		while(true)
		{
			if(isOutOfBound ()){
				this.Recycle();
			}
			yield return new WaitForEndOfFrame ();
			BezierTime += Time.deltaTime * BezierSpeed;
			// Wrapping to 0 restarts the curve, so the bullet loops from EndPoint back to
			// InitPoint.
			if (BezierTime >= 1) {
				BezierTime = 0;
			}
			// Quadratic Bezier: at t = 0.5, x is 0.25 × init + 0.5 × control + 0.25 × end.
			CurveX = (1 - BezierTime) * (1 - BezierTime) * InitPoint.x + 2 * BezierTime * (1 - BezierTime) * ControlPoint.x + BezierTime * BezierTime * EndPoint.x;
			CurveY = (1 - BezierTime) * (1 - BezierTime) * InitPoint.y + 2 * BezierTime * (1 - BezierTime) * ControlPoint.y + BezierTime * BezierTime * EndPoint.y;
			transform.position = new Vector3 (CurveX, CurveY, BULLET_Z);			
		}
	}

	#endregion

	public PlayerBullet()
	{
		
	}
	public bool IsEnemyBullet {
		get {
			return isEnemyBullet;
		}
		set {
			isEnemyBullet = value;
			if(value == true)
			YDirectionalMultipliar = -1;
			else
			YDirectionalMultipliar = 1;
		}
	}
	public BulletMetaInfo MetaInfo {
		get {
			return metaInfo;
		}
		set {
			metaInfo = value;
		}
	}

	
	#region Collider events
	
	public void OnTriggerStay(Collider colObject)
	{
		if (shouldResizeLazer == true)
		{
			var tapEnemy = colObject.GetComponent<EnemyScript>();
			var partEnemy = colObject.GetComponent<Boss5PartCollosion>();
			var baseEnemy = colObject.GetComponent<BossBaseCollisionScript>();
			if (tapEnemy != null || baseEnemy != null || partEnemy != null)
			{
				inCollider = true;
				// An enemy above the laser top (86.1 above its position) cuts the y scale to the
				// gap divided by the collider height. For example, a gap of 50 over a height of
				// 200 gives 0.25. Scale is only ever reduced here.
				var lazerTopY = this.transform.position.y + 86.1f;
				var collidedEnemyY = colObject.transform.position.y;
				if (collidedEnemyY > lazerTopY)
				{
					var differanceDistance = collidedEnemyY - lazerTopY;
					var percentageDiff = differanceDistance / collider.bounds.size.y;
					if (transform.localScale.y > percentageDiff)
					{
						transform.localScale = new Vector3(transform.localScale.x, percentageDiff, transform.localScale.z) ;
					}
				}
			}
		}
		
	}
	
	public void OnTriggerExit( Collider colObject)
	{
		// Cleared on any trigger exit, which lets Update start regrowing the laser.
		inCollider = false;
	}
	
	void Update()
	{
		if (shouldResizeLazer == true && inCollider == false)
		{
			if (transform.localScale.y < 1)
			{
				// Grows toward full scale 1 at speed per second; from 0.25 that takes about 0.04
				// s.
				var newYscale = transform.localScale.y + speed * Time.deltaTime;
				if (newYscale > 1) newYscale = 1;
				transform.localScale = new Vector3(transform.localScale.x, newYscale, transform.localScale.z);
			}
		}
		
	}



	public void OnImpact(Transform enemy)
	{		
		// Sea levels use the OnImpactEffectS prefab; the effect is parented to the struck enemy so
		// it follows it.
		if(Constant.IsSeaLevel)
		{
			var impactEffect = ObjectPool.Spawn<Transform>(OnImpactEffectS,transform.position).gameObject;
			impactEffect.SetActive(true);
			impactEffect.transform.parent = enemy;
		}
		else
		{
			var impactEffect = ObjectPool.Spawn<Transform>(OnImpactEffect,transform.position).gameObject;
			impactEffect.SetActive(true);
			impactEffect.transform.parent = enemy;
		}

		// The bullet's own clip plays at its volume only when audioOverride is set.
		if(audioOverride)
		{
		    Constant.getSoundManager().PlayOneShot(audioClip, volume);
		}
	}
	
	#endregion
}
