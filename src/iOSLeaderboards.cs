/// <summary>
/// Enum type for leaderboard identifiers; it declares no members.
/// </summary>
public enum iOSLeaderboards
{
}
