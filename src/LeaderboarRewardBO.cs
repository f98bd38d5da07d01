/// <summary>
/// A plain class, not a component, that declares no members at all.
/// </summary>
public class LeaderboarRewardBO
{
}
