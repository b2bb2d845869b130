namespace GooglePlayGames
{
    using System;

    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

    /// <summary>
    /// Progress report for an id, with a callback that receives a bool outcome.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    /// <summary>
    /// Interface for Play Game service api.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Creates the platform configuration used to initialize our client.
        /// </summary>
        /// <returns>The platform configuration.</returns>
        /// <param name="clientConfig">Client config.</param>
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// Creates the token client.
        /// </summary>
        /// <returns>The token client.</returns>
        /// <param name="reset">If true the client should reset.</param>
        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Gets the player stats.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        /// <summary>
        /// Gravity values equal Android's Gravity constants, for example TOP 48 and BOTTOM 80.
        /// </summary>
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
