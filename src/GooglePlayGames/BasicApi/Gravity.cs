namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Enum defining gravity for showing popups
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Gravity of top
        /// </summary>
        TOP = 48,
        /// <summary>
        /// Gravity of bottom
        /// </summary>
        BOTTOM = 80,
        /// <summary>
        /// Gravity of left
        /// </summary>
        LEFT = 3,
       /// <summary>
       /// Gravity of right
       /// </summary>
        RIGHT = 5,
       /// <summary>
       /// Gravity of center horizontal
       /// </summary>
        CENTER_HORIZONTAL = 1
    }
}
