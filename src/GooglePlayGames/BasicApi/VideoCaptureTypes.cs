namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Enum for the video capture mode
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Video capture mode is unknown
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Video capture mode is file
        /// </summary>
        File,

        /// <summary>
        /// Video capture mode is stream
        /// </summary>
        Stream
    }

    /// <summary>
    /// Enum for the video capture overlay state
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// Video capture overlay state is unknown
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Video capture overlay state is shown
        /// </summary>
        Shown = 1,

        /// <summary>
        /// Video capture overlay state is started
        /// </summary>
        Started,

        /// <summary>
        /// Video capture overlay state is stopped
        /// </summary>
        Stopped,

        /// <summary>
        /// Video capture overlay state is dismissed
        /// </summary>
        Dismissed
    }

    /// <summary>
    /// Enum for the video quality level
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Video quality level is unknown
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Video quality level is standard definition
        /// </summary>
        SD,

        /// <summary>
        /// Video quality level is high definition
        /// </summary>
        HD,

        /// <summary>
        /// Video quality level is extra high definition
        /// </summary>
        XHD,

        /// <summary>
        /// Video quality level is full high definition
        /// </summary>
        FullHD
    }
}
