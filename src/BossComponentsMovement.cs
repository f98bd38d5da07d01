/*
 * Stages a boss fight in waves: tanks arrive in pairs, then turrets in pairs, then the boss
 * itself. Each frame Update first slerps the current tank pair to face their two target points
 * over RotateTime seconds, then lerps them onto those points over MoveTime seconds, and finally
 * starts the three activation coroutines. ActivateTank and ActivateTurret hand out the next pair
 * once the previous pair's health is at or below zero. Each activation bumps activateTurn, the
 * shared counter that gates turrets (from 2) and the boss (from 4).
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class BossComponentsMovement : MonoBehaviour {

	public GameObject boss;
	public GameObject[] bossGuns;
	public GameObject[] tanks;
	public GameObject[] turrets;

	public GameObject targetPosition1;
	public GameObject targetPosition2;

	/// <summary>
	/// tankIndex is the next tank to activate; currentTank is the first tank of the active pair and
	/// stays -1 until the first pair starts, which keeps Update from moving anything.
	/// </summary>
	private int tankIndex;
	private int turretIndex;
	private int currentTank;

	private float MovementTimer;
	public int MoveTime;
	
	private float RotationTimer;
	public int RotateTime;

	/// <summary>
	/// Start and end points of the current pair: the 1 values belong to tanks[currentTank], the 2
	/// values to the tank after it.
	/// </summary>
	private Vector3 IPtank1, FPtank1;
	private Vector3 IPtank2, FPtank2;

	private Quaternion IRtank1;
	private Quaternion FRtank1;
	private Quaternion IRtank2;
	private Quaternion FRtank2;

	/// <summary>
	/// Counts every activation of a tank pair, a turret pair or the boss.
	/// </summary>
	private int activateTurn;
	private bool isFirstTimeTank;
	private bool isFirstTimeTurret;

	void Start() {
		activateTurn = 0;
		currentTank = -1;
		tankIndex = 0;
		turretIndex = 0;
		MovementTimer = 0;
		// These overwrite whatever was set in the Inspector.
		MoveTime = 5;
		RotationTimer = 0;
		RotateTime = 5;
		isFirstTimeTank = true;
		isFirstTimeTurret = true;
		Invoke("ActivateTank", 5);
		// Needs at least two tanks, or these lookups throw; ActivateTank overwrites the values
		// when a pair starts.
		IPtank1 = tanks[tankIndex].transform.position;
		IPtank2 = tanks[tankIndex + 1].transform.position;
		FPtank1 = targetPosition1.transform.position;
		FPtank2 = targetPosition2.transform.position;
	}

	// Update is called once per frame
	void Update () {
		if (currentTank>=0) {
			// Rotation finishes before any movement: with RotateTime 5, at RotationTimer 2.5 the
			// tank is halfway between IRtank1 and FRtank1, and the return skips movement until the
			// timer reaches 5.
			if (RotationTimer <RotateTime) {
				RotationTimer += Time.deltaTime;
				tanks[currentTank].transform.rotation = Quaternion.Slerp(IRtank1, FRtank1, RotationTimer/RotateTime);
				// With an odd tank count the last pair has no partner.
				if (currentTank + 1 < tanks.Length) {
					tanks[currentTank + 1].transform.rotation = Quaternion.Slerp(IRtank2, FRtank2, RotationTimer/RotateTime);
				}
				return;
			}
			// Only the first tank advances MovementTimer and the partner reuses it, so both arrive
			// together; Lerp clamps at t = 1, so each tank ends exactly on its target and the
			// check stops further updates.
			if (tanks[currentTank].transform.position != FPtank1) {
				MovementTimer += Time.deltaTime;
				tanks[currentTank].transform.position = Vector3.Lerp (IPtank1, FPtank1, MovementTimer/MoveTime);
			}
			if (currentTank + 1 < tanks.Length) {
				if (tanks[currentTank + 1].transform.position != FPtank2) {
					tanks[currentTank + 1].transform.position = Vector3.Lerp (IPtank2, FPtank2, MovementTimer/MoveTime);
				}
			}
		}
		
		// Started every frame; each coroutine checks its condition at once, and its WaitForSeconds
		// only delays the end of that coroutine, not the next frame's checks.
		StartCoroutine(ActivateTank());
		StartCoroutine(ActivateTurret());
		StartCoroutine(ActivateBoss());
	}

	IEnumerator ActivateTank(){
		// The next pair activates only when both tanks of the current pair have health at or below
		// zero; with an odd tank count the last pair has only one.
		if (isFirstTimeTank || (tanks[currentTank].GetComponent<HealthController>().health <= 0 && (currentTank + 1 >= tanks.Length || tanks[currentTank + 1].GetComponent<HealthController>().health <= 0))) {
			// Past the last tank this branch only waits, and currentTank stays on the final pair.
			if (tankIndex >= tanks.Length) {
				yield return new WaitForSeconds (5);
			} else {
				tanks [tankIndex].GetComponentInChildren<AIController> ().enable = true;
				tanks [tankIndex].GetComponentInChildren<LookAtScript> ().enable = true;
				tanks [tankIndex].GetComponent<BoxCollider> ().enabled = true;
				tanks [tankIndex].GetComponentInChildren<SceneToUIPosition> ().ActiveArrow ();
				IPtank1 = tanks [tankIndex].transform.position;
				FPtank1 = targetPosition1.transform.position;
				IRtank1 = tanks[tankIndex].transform.rotation;
				// Faces from the tank's current spot toward its target point, with world up as up.
				FRtank1 = Quaternion.LookRotation(targetPosition1.transform.position - tanks[tankIndex].transform.position,Vector3.up);
				// Set before tankIndex advances, so the pair is tanks[currentTank] and
				// tanks[currentTank + 1].
				currentTank = tankIndex;
				tankIndex++;
				if (tankIndex < tanks.Length) {
					tanks[tankIndex].GetComponentInChildren<AIController>().enable = true;
					tanks[tankIndex].GetComponentInChildren<LookAtScript>().enable = true;
					tanks[tankIndex].GetComponent<BoxCollider>().enabled = true;
					tanks[tankIndex].GetComponentInChildren<SceneToUIPosition>().ActiveArrow();
					IPtank2 = tanks[tankIndex].transform.position;
					FPtank2 = targetPosition2.transform.position;
					IRtank2 = tanks[tankIndex].transform.rotation;
					FRtank2 = Quaternion.LookRotation(targetPosition2.transform.position - tanks[tankIndex].transform.position,Vector3.up);
					tankIndex++;
				}
				// Fresh timers make Update rotate and then move the new pair from the start.
				MovementTimer = 0;
				RotationTimer = 0;
				isFirstTimeTank = false;
				activateTurn++;
			}
		}
		yield return new WaitForSeconds (5);
	}

	IEnumerator ActivateTurret() {
		if (turretIndex >= turrets.Length) {
			yield return new WaitForSeconds (5);
		} else if (activateTurn >= 2) {
			// After the first pair, the next waits until both turrets just activated, at
			// turretIndex - 2 and - 1, have health at or below zero.
			if (isFirstTimeTurret || (turrets[turretIndex - 2].GetComponent<HealthController>().health <= 0 && turrets[turretIndex - 1].GetComponent<HealthController>().health <= 0)) {
				turrets [turretIndex].GetComponentInChildren<AIController> ().enable = true;
				turrets [turretIndex].GetComponent<BoxCollider> ().enabled = true;
				turrets[turretIndex].GetComponentInChildren<SceneToUIPosition> ().ActiveArrow ();
				turretIndex++;
				if (turretIndex < turrets.Length) {
					turrets [turretIndex].GetComponentInChildren<AIController> ().enable = true;
					turrets [turretIndex].GetComponent<BoxCollider> ().enabled = true;
					turrets[turretIndex].GetComponentInChildren<SceneToUIPosition> ().ActiveArrow ();
					turretIndex++;
				}
				activateTurn++;
				isFirstTimeTurret = false;
			}	
		}
		yield return new WaitForSeconds (5);
	}

	IEnumerator ActivateBoss() {
		// The boss becomes hittable once eight enemies or fewer are left, even when several die
		// in one frame.
		if (activateTurn >= 4 && Scorecard.GetInstance ().EnemiesKilled >= Scorecard.GetInstance ().TotalEnemies - 8) {
			// Clearing noHit lets the boss take damage, and each boss gun's AI is switched on.
			boss.GetComponent<HealthController>().noHit = false;
			for(int i=0;i<bossGuns.Length;i++)
			{
				bossGuns[i].GetComponentInChildren<AIController>().enable = true;
			}
			activateTurn++;
			yield return new WaitForSeconds(5);
		}
		yield return new WaitForSeconds(5);
	}
}
