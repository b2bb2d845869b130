namespace Com.Google.Android.Gms.Games.Stats
{
    using Com.Google.Android.Gms.Common.Api;
    using UnityEngine;

    /// <summary>
    /// Load player stats result.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        /// <summary>
        /// Gets the player stats.
        /// </summary>
        /// <returns>The player stats.</returns>
        PlayerStats getPlayerStats();
    }

    /// <summary>
    /// Stats interface.
    /// </summary>
    public interface Stats
    {
        /// <summary>
        /// Loads the player stats.
        /// </summary>
        /// <returns>The pending result of loading the player stats.</returns>
        /// <param name="apiclient">Apiclient.</param>
        /// <param name="forceReload">If set to <c>true</c> force reload.</param>
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(
            GoogleApiClient apiclient,
            bool forceReload);
    }
}
