/// <summary>
/// Holds the Android leaderboard ID that showCompleteMenu submits new high scores to.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_ragdoll_push_leaderboard = "YOUR_GPGS_LEADERBOARD_ID";
}
