/*
 * Derives per-level player and enemy stats by scaling fixed maximums linearly with level out of
 * 100. GetPlayerInfo and GetEnemyInfo bundle the results; enemy types differ only by a multiplier
 * on attack, health, XP and kill values, and the per-type enemy count splits the level's total
 * evenly, rounding up.
 */
using UnityEngine;

public class PlayerLevelInfo{
	public Transform P_Position;
	public float P_Attack;
	public float P_Health;
}
public class SpawnLevelData {

	private const float MAX_PLAYER_ATTACK = 60;
	private const float MAX_PLAYER_HEALTH = 600;
	private const int Max_LEVEL_TOTALENEMYCOUNT = 100;
	private const int DEFAULT_TYPE_ENEMYCOUNT = 5;
	private const float MaxSoldier_attack = 75;
	private const float MaxSoldier_HEALTH = 80;
	private const float MaxSoldier_XP_GAINED = 10;
	private const float MaxSoldier_KILLCASHVALUE = 10;
	private const float MaxSoldier_E_KILLGOLDVALUE = 0;
	private const float MaxLevels = 100f;
	private const float soldierfactor = 1f;
	private const float jeepFactor = 2;
	private const float turretfactor = 1.5f;

	public static PlayerLevelInfo GetPlayerInfo(int level,Transform[] PlayerPositions)
	{
		return new PlayerLevelInfo()
		{
			P_Position = getPlayerPosition(level,PlayerPositions),
			P_Attack = getPlayerAttack(level),
			P_Health = getPlayerHealth(level)
		};
	}

	public static Transform getPlayerPosition(int level,Transform[] PlayerPositions){
		// The level is not used; a random entry is picked, and an empty array throws.
		return PlayerPositions[UnityEngine.Random.Range(0,PlayerPositions.Length)];
	}

	public static EnemyTypeInfo GetEnemyInfo(int level,int typeofenemies,Constants.ENEMY_TYPES type){
		EnemyTypeInfo E_TypeInfo = new EnemyTypeInfo ();

		if (type==Constants.ENEMY_TYPES.SOLDIER) {
			E_TypeInfo.E_Type = type;
			// Example: level 50 with 3 types gives 50 enemies in total and 17 per type.
			E_TypeInfo.E_TypeCount = getTypeCount (GetTotalLevelEnemies (level), typeofenemies);
			// Soldiers use factor 1, so level 50 gives attack 37.5 and health 40.
			E_TypeInfo.E_Attack = getTypeAttack(level, soldierfactor);
			E_TypeInfo.E_Health = getTypeHealth(level, soldierfactor);
			E_TypeInfo.E_FireRate = getTypeFireRate (level);
			E_TypeInfo.E_FireInterval = getTypeFireInterval (level);
			// The cast truncates: level 50 gives 5 XP for a soldier.
			E_TypeInfo.E_XPGained = (int)(getTypeXPGained(level, soldierfactor));
			E_TypeInfo.E_KillCashValue = getTypeKillCashValue(level, soldierfactor);
			E_TypeInfo.E_KillGoldValue = getTypeKillGoldValue(level, soldierfactor);
			E_TypeInfo.E_IsMoveable = false;
		} else if(type==Constants.ENEMY_TYPES.JEEP){
			E_TypeInfo.E_Type = type;
			E_TypeInfo.E_TypeCount = getTypeCount (GetTotalLevelEnemies (level), typeofenemies);
			E_TypeInfo.E_Attack = getTypeAttack(level, jeepFactor);
			E_TypeInfo.E_Health = getTypeHealth(level, jeepFactor);
			E_TypeInfo.E_FireRate = getTypeFireRate (level);
			E_TypeInfo.E_FireInterval = getTypeFireInterval (level);
			E_TypeInfo.E_XPGained = (int)(getTypeXPGained(level, jeepFactor));
			E_TypeInfo.E_KillCashValue = getTypeKillCashValue(level, jeepFactor);
			E_TypeInfo.E_KillGoldValue = getTypeKillGoldValue(level, jeepFactor);
			E_TypeInfo.E_IsMoveable = false;
		} else if(type==Constants.ENEMY_TYPES.TANK){
			E_TypeInfo.E_Type = type;
			E_TypeInfo.E_TypeCount = getTypeCount (GetTotalLevelEnemies (level), typeofenemies);
			// Tanks are scaled by turretfactor 1.5, so level 50 gives attack 56.25 and health 60.
			E_TypeInfo.E_Attack = getTypeAttack(level, turretfactor);
			E_TypeInfo.E_Health = getTypeHealth(level, turretfactor);
			E_TypeInfo.E_FireRate = getTypeFireRate (level);
			E_TypeInfo.E_FireInterval = getTypeFireInterval (level);
			E_TypeInfo.E_XPGained = (int)(getTypeXPGained(level, turretfactor));
			E_TypeInfo.E_KillCashValue = getTypeKillCashValue(level, turretfactor);
			E_TypeInfo.E_KillGoldValue = getTypeKillGoldValue(level, turretfactor);
			E_TypeInfo.E_IsMoveable = false;
		} else if(type==Constants.ENEMY_TYPES.HELICOPTER){

		} else if(type==Constants.ENEMY_TYPES.ROCKETEER){

		}
			
		// For HELICOPTER, ROCKETEER and any other type the fields keep EnemyTypeInfo's defaults.
		return E_TypeInfo;
	}

	public static float getPlayerAttack(int level){
		// MaxLevels is a float, so the division is not truncated: level 25 gives 0.25 × 60 = 15;
		// levels above 100 go past the maximum.
		return level / MaxLevels * MAX_PLAYER_ATTACK;
	}

	public static float getPlayerHealth(int level)
	{
		return level / MaxLevels * MAX_PLAYER_HEALTH;
	}

	public static int GetTotalLevelEnemies(int level){
		// The cast drops fractions; level 0 gives 0 enemies, and then every type count is 0 too.
		return (int)(level / MaxLevels * Max_LEVEL_TOTALENEMYCOUNT);
	}
	/// <summary>
	/// A typeofenemies of zero throws a divide-by-zero.
	/// </summary>
	public static float getTypeCount(int totalEnemies,int typeofenemies)
	{
		int count = 0;
		// Ceiling division: 10 enemies over 3 types is 3 remainder 1, so 4 per type, and the types
		// together can exceed the total.
		if (totalEnemies % typeofenemies == 0) {
			count = totalEnemies / typeofenemies;
		} else {
			count = totalEnemies / typeofenemies + 1;
		}

		return count;
	}
	public static float getTypeAttack(int level,float MultiplyFactor)
	{
		return level / MaxLevels * MaxSoldier_attack * MultiplyFactor;
	}
	public static float getTypeHealth(int level,float MultiplyFactor)
	{
		return level / MaxLevels * MaxSoldier_HEALTH * MultiplyFactor;
	}
	public static float getTypeXPGained(int level,float MultiplyFactor)
	{
		return level / MaxLevels * MaxSoldier_XP_GAINED * MultiplyFactor;
	}
	public static float getTypeKillCashValue(int level,float MultiplyFactor)
	{
		// Kill values ignore the level: cash is 10 for soldiers and 20 for jeeps, and gold is
		// always 0.
		return MaxSoldier_KILLCASHVALUE * MultiplyFactor;
	}
	public static float getTypeKillGoldValue(int level,float MultiplyFactor)
	{
		return MaxSoldier_E_KILLGOLDVALUE * MultiplyFactor;
	}
	public static float getTypeFireRate(int level)
	{
		// The same value for every level.
		return 10;
	}
	public static float getTypeFireInterval(int level)
	{
		return 10;
	}

}
