namespace BRARIVEL.FaceGuess.Presentation
{
    /// <summary>
    /// Visible is 0, so an unset UIAnimationState field reads as Visible.
    /// </summary>
    public enum UIAnimationState
    {
        /// <summary>
        /// Animatable object is visible.
        /// </summary>
        Visible,

        /// <summary>
        /// Animatable object is NOT visible.
        /// </summary>
        Invisible,

        /// <summary>
        /// Animatable object is being animated, this state should be queried to
        /// make sure animation will not be interruptted by a new animation.
        /// </summary>
        Animating,
    }
}
