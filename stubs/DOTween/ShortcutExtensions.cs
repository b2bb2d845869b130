// Stand-in for DOTween (DG.Tweening.ShortcutExtensions): the Transform shortcuts (move, local move, scale,
// rotate, punch) and DOKill. Start values are read when the tween first advances, as DOTween does.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.to(target, duration, () => {
				Vector3 start = target.position;
				return t => target.position = Vector3.Lerp(start, endValue, t);
			});
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return DOTween.to(target, duration, () => {
				float start = target.localPosition.y;
				return t => {
					Vector3 p = target.localPosition;
					p.y = start + (endValue - start) * t;
					target.localPosition = p;
				};
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.to(target, duration, () => {
				Vector3 start = target.localScale;
				return t => target.localScale = Vector3.Lerp(start, endValue, t);
			});
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return DOTween.to(target, duration, () => {
				float start = target.localScale.y;
				return t => {
					Vector3 s = target.localScale;
					s.y = start + (endValue - start) * t;
					target.localScale = s;
				};
			});
		}

		/// <summary>World rotation, each axis the short way round.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.to(target, duration, () => {
				Vector3 start = target.eulerAngles;
				Vector3 delta = new Vector3(deltaAngle(start.x, endValue.x), deltaAngle(start.y, endValue.y), deltaAngle(start.z, endValue.z));
				return t => target.eulerAngles = t >= 1f ? endValue : start + delta * t;
			});
		}

		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return DOTween.to(target, duration, () => {
				Vector3 start = target.localScale;
				return t => target.localScale = start + punch * punchOffset(t, vibrato, elasticity);
			});
		}

		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return DOTween.to(target, duration, () => {
				Vector3 start = target.localEulerAngles;
				return t => target.localEulerAngles = start + punch * punchOffset(t, vibrato, elasticity);
			});
		}

		/// <summary>Kills the target's tweens; with complete they first jump to their end and call OnComplete.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.kill(target, complete);
		}

		// Swings vibrato times with a fading amplitude, back at 0 when t reaches 1; elasticity scales the back-swings.
		static float punchOffset(float t, int vibrato, float elasticity)
		{
			float s = (float)Math.Sin(t * vibrato * Math.PI);
			if (s < 0f) {
				s *= elasticity;
			}
			return s * (1f - t);
		}

		static float deltaAngle(float from, float to)
		{
			float d = (to - from) % 360f;
			if (d > 180f) {
				d -= 360f;
			} else if (d < -180f) {
				d += 360f;
			}
			return d;
		}
	}
}
