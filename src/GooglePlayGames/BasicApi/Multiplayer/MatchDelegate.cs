namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate to receive match data during multiplayer initialisation.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
