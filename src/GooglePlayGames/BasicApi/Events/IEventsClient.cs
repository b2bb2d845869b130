namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Events client.  Events are additional information about a gamer's
    /// interactions with the game.  The primary use of events is to allow
    /// the game to draw additional attention to the fact that a gamer has
    /// unlocked an achievement.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all the events (snapshots), and gives a copy of the IEvents via the
        /// callback.  In the event of an error, callback will be invoked with a null value also.
        /// </summary>
        /// <returns>The events.</returns>
        /// <param name="source">Source.</param>
        /// <param name="callback">Callback.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus,List<IEvent>> callback);

        /// <summary>
        /// Fetches the event with the specified eventId.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="callback">Callback.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event.  The achievement will automatically be unlocked
        /// once the event is incremented until it reaches the targetted steps.
        /// Set the steps to <c>1</c> to increment by oneStep, or alternatively,
        /// <c>5</c> would increment by five steps.
        /// </summary>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }

    /// <summary>
    /// The event visibility.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Event is hidden.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Event is revealed.
        /// </summary>
        Revealed = 2
    }
}
