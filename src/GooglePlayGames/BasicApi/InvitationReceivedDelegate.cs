namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Interface for receiving an invitation when it is accepted,
    /// or when the client is not currently in a match.  if <c>shouldAutoAccept</c>
    /// is set to <c>true</c>, then this client should automatically accept
    /// the invitation and connect the game to it.
    /// </summary>
    /// <returns><c>shouldAutoLaunch</c> Indicates whether the client should
    /// automatically accept/connect.  If this is <c>false</c>, then the user has
    /// indicated their intent to accept the invitation by using the inbox UI.</returns>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
                                    bool shouldAutoAccept);
}
