/*
 * Slides a RectTransform between two anchored positions. Where it sat when Prepare ran is the hide
 * target, and _move is the show target as an absolute position, not an offset. Each launch sets
 * State to Animating, and the tween's completion sets Visible or Invisible, which View polls
 * before deactivating the object.
 */
using UnityEngine;
using DG.Tweening;

namespace BRARIVEL.FaceGuess.Presentation
{
    public class UIAnimation_RectTransformMove : UIAnimation
    {
        [SerializeField] private RectTransform _target;
        [SerializeField] private Ease _easing;

        private Vector2 _initPosition = Vector2.zero;
        [SerializeField] private Vector2 _move = Vector2.zero;

        public override void LaunchHideAnimation(float duration)
        {
            State = UIAnimationState.Animating;
            // The independent-update flag lets the tween run even while Time.timeScale is zero.
            _target.DOAnchorPos(_initPosition, duration)
                .SetEase(_easing)
                .OnComplete(() => { State = UIAnimationState.Invisible;})
		    	.SetUpdate(UpdateType.Normal, true);
        }

        public override void LaunchShowAnimation(float duration)
        {
            State = UIAnimationState.Animating;
            _target.DOAnchorPos(_move, duration)
                .SetEase(_easing)
                .OnComplete(() => { State = UIAnimationState.Visible;})
			    .SetUpdate(UpdateType.Normal, true);
        }

        public override void Kill()
        {
            // Completing before killing fires OnComplete, so State settles on Visible or Invisible
            // instead of staying Animating.
            _target.DOKill(true);
        }

        public override void Prepare()
        {
            _initPosition = _target.anchoredPosition;
            State = UIAnimationState.Visible;
        }
    }
}
