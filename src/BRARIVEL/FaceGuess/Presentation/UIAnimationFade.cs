/*
 * Fades an Image's alpha: Prepare makes it transparent, and show tweens the alpha to destFade and
 * hide tweens it back to zero, both lasting the time field's seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace BRARIVEL.FaceGuess.Presentation
{
    public class UIAnimationFade : UIAnimation
    {
        public Image tofade;

        public float time = 0.2f;
        public float destFade = 0.8f;
        public override void LaunchShowAnimation(float duration)
        {
            tofade.DOFade (destFade, time);
        }

        public override void LaunchHideAnimation(float duration)
        {
            tofade.DOFade (0, time);
        }

        public override void Kill()
        {
            // Passing true completes the running fade at its end value before removing it.
            tofade.DOKill(true);
        }

        public override void Prepare()
        {
            tofade.color = new Color (tofade.color.r, tofade.color.g, tofade.color.b, 0);
        }
    }
}
