/*
 * Plays the player's exit flight at the end of a level. playAnimation turns off the collider and
 * the player control script on Root, stops the main cannon, saves captured coins and starts
 * animate. animate shrinks the thruster, follows the source path with RandomMovement and then
 * grows the thruster, after which the boss shows the level-complete dialogue.
 */
using UnityEngine;
using System.Collections;

public class PlayerLevelEndingAnimation : MonoBehaviour {
	public GameObject thruster ;
	private BaseBossScript boss;
	public GameObject source;
	public void playAnimation(BaseBossScript b)
	{
		boss = b;
		collider.enabled = false;
		GameObject.Find("Root").GetComponent<PlayerControlScript>().enabled = false;
		PlayerEntity ple = GetComponent<PlayerEntity>();
		ple.mCannon.triggerOff();
		StartCoroutine(animate());
		base.GetComponent<PlayerCollisionScript>().saveCapturedCoins();

	}
	
	IEnumerator animate()
	{
		Vector3 scale = thruster.transform.localScale;
		// Moves the path's first point to the player's current position.
		source.transform.GetChild(0).position = transform.position;
		float time = 0.2f;
		iTween.ScaleTo(thruster, scale/2, time);
		yield return new WaitForSeconds(0.2f);
		time = 2f;
		RandomMovement ran = gameObject.AddComponent<RandomMovement>();
		ran.source = source;
		ran.delay= 0;
		ran.time = time;
		ran.useSourceAsPath = true;
		ran.startFromFirstPoint = true;
		ran.overrideUpdateCallBack = true;
		yield return new WaitForSeconds(1f);
		ran.time = 1;
		iTween.ScaleTo(thruster, scale*2, 0.2f);
		// With time at 2, the waits add up to 0.2 + 1 + 0.25 + 0.5 = 1.95 seconds before the
		// dialogue.
		yield return new WaitForSeconds(time/8);
		ran.time = time/2;
		yield return new WaitForSeconds(0.5f);
		onAnimationEnded();
	}
	
	void onAnimationEnded()
	{
		boss.showLevelCompleteDialoge();
	}
}
