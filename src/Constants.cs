public class Constants
{
	public enum ENEMY_TYPES
	{
		SOLDIER,
		JEEP,
		TANK,
		HELICOPTER,
		ROCKETEER
	}

	/// <summary>
	/// Minutes of waiting that one gold rushes.
	/// </summary>
	public static float PerGoldTime = 10;

	public static bool AirStrikePressed;
	public static bool MissilePressed;
	public static bool RocketPressed;
}
