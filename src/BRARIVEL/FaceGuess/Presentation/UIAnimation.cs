/*
 * Base for the element animations a View drives: the View calls Prepare once, Kill before each
 * change, then launches show or hide and polls State.
 */
using UnityEngine;

namespace BRARIVEL.FaceGuess.Presentation
{
    public abstract class UIAnimation : MonoBehaviour
    {
        public UIAnimationState State { get; protected set; }

        public abstract void Kill();
        public abstract void Prepare();
        public abstract void LaunchShowAnimation(float duration);
        public abstract void LaunchHideAnimation(float duration);
    }
}
