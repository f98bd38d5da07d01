using UnityEngine;
using System.Collections;

/// <summary>
/// Game-wide enums and the state shared by the level's scripts.
/// </summary>
public class Constant
{
	public enum Bullet_Pattern
	{
	}

	public enum Theater
	{
	}

	public enum EnemyType
	{
	}

	public enum EnemyMovePattern
	{
	}

	public enum EnemyLocation
	{
	}

	public enum PICK_UP
	{
		Bullet_Count,
		Cash,
		Coins,
		Health,
		Bomb,
		Shield
	}

	public enum Player_Secondary_Weapon_Type
	{
		Shield,
		Bomb
	}

	public enum PlayerPlane
	{
		Heli1,
		Heli2,
		Heli3,
		Heli4
	}

	/// <summary>
	/// Each value indexes SoundManager's clips.
	/// </summary>
	public enum Sounds
	{
		PLAYERSHIELDHIT,
		PLAYERHIT,
		PLAYERDIE,
		FIRE3
	}

	public static bool IsSeaLevel;
	public static bool IS_BOSS_LEVEL;
	public static int CURRENT_LVL = 1;
	public static float GAME_TIMESCALE = 1;
	public static bool IsShowingPause;
	public static float MAX_PLAYER_SHEILD = 30;
	public static int SHEILD_INVETORY_COUNT;
	public static int enemyDeathStreek;
	public static bool playWithOneTimeChopperOffer;

	public static StoreUIManager.StoreHeliType CachedSelectedHeli
	{
		get
		{
			return PlayerPreferenceManager.GetSelectedHelicopter();
		}
	}

	public static bool CachedHasBeenThroughGameplayTutorial
	{
		get
		{
			return PlayerPreferenceManager.GetHasBeenThroughGamePlayTutorial();
		}
	}

	/// <summary>
	/// Angle in radians of the line from `from` to target in the XY plane.
	/// </summary>
	public static float getAngle(Vector3 target, Vector3 from)
	{
		return Mathf.Atan2(target.y - from.y, target.x - from.x);
	}

	/// <summary>
	/// Yielded by a coroutine to go on next frame; it holds while the pause screen shows.
	/// </summary>
	public static Coroutine _sync(MonoBehaviour behaviour)
	{
		return behaviour.StartCoroutine(waitWhilePaused());
	}

	static IEnumerator waitWhilePaused()
	{
		do
		{
			yield return null;
		} while (IsShowingPause);
	}

	public static SoundManager getSoundManager()
	{
		return Object.FindObjectOfType<SoundManager>();
	}
}
