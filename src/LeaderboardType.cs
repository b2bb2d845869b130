/// <summary>
/// Four kinds, as many as the leaderboard ids in GPGSIds.
/// </summary>
public enum LeaderboardType
{
    LEVELS, THROWS, SCORE, MASTER_LEVELS
}
