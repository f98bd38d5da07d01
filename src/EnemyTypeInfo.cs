/// <summary>
/// One enemy type's numbers for a level, as SpawnLevelData works them out.
/// </summary>
public class EnemyTypeInfo
{
	public Constants.ENEMY_TYPES E_Type;
	public float E_TypeCount;
	public float E_Attack;
	public float E_Health;
	public float E_FireRate;
	public float E_FireInterval;
	public int E_XPGained;
	public float E_KillCashValue;
	public float E_KillGoldValue;
	public bool E_IsMoveable;
}
