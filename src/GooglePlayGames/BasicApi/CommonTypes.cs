namespace GooglePlayGames.BasicApi
{
    using System;

    /// <summary>
    /// The source of the data (local cache or the network).
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Try the local cache before checking the network.  This setting
        /// favors returning results quickly, but with data that may be stale.
        /// If the local cache does not have the requested data, the network will be
        /// checked before returning an error.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Only returns results if its the most recent data on the network.
        /// In the event of a communications error, this will not return data
        /// from the local cache.
        /// </summary>
        ReadNetworkOnly
    }

    /// <summary>
    /// Enum for what leaderboard collection to use. 
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public collection contains results from all players.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social collection contains results from the social graph.
        /// </summary>
        Social = 2
    }

    /// <summary>
    /// Used for filtering scores by <see cref="LeaderboardStart"/>.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Filter the scores by for the day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Filter the scores by for the week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Do not filter the scores.
        /// </summary>
        AllTime = 3
    }

    /// <summary>
    /// Used for getting the scores in a leaderboard.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Get the top scores for the leaderboard.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Gets the scores near the authenticated player.
        /// </summary>
        PlayerCentered = 2
    }
}
