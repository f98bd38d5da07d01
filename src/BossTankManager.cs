/*
 * Rocket follow speed grows by a fixed step per level: level 3 gives 23.
 */
using UnityEngine;

public class BossTankManager : MonoBehaviour
{
	public float followRocketSpeed = 20;
	public float followRocketSpeedPerLevel = 1;

	public float GetFollowRocketSpeed(int level)
	{
		return followRocketSpeed + level * followRocketSpeedPerLevel;
	}
}
