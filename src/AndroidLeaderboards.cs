/// <summary>
/// Names the game's leaderboards. PostScore sends a member's name as the leaderboard id.
/// </summary>
public enum AndroidLeaderboards
{
	PlanktonsLeaderboard,
}
