/// <summary>
/// The level's kill count against the enemies it holds.
/// </summary>
public class Scorecard
{
	static Scorecard instance;

	public int EnemiesKilled;
	public int TotalEnemies;

	public static Scorecard GetInstance()
	{
		if (instance == null)
			instance = new Scorecard();
		return instance;
	}
}
