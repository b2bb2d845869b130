// Stand-in for DOTween's UI module (DG.Tweening.DOTweenModuleUI): RectTransform anchor-position tweens and Image fade.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class DOTweenModuleUI
	{
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.to(target, duration, () => {
				Vector2 start = target.anchoredPosition;
				return t => {
					Vector2 p = start + (endValue - start) * t;
					target.anchoredPosition = snapping ? new Vector2((float)Math.Round(p.x), (float)Math.Round(p.y)) : p;
				};
			});
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
		{
			return DOTween.to(target, duration, () => {
				float start = target.anchoredPosition.y;
				return t => {
					Vector2 p = target.anchoredPosition;
					p.y = start + (endValue - start) * t;
					target.anchoredPosition = p;
				};
			});
		}

		/// <summary>Tweens the alpha of the image's color, keeping its r, g and b.</summary>
		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return DOTween.to(target, duration, () => {
				float start = target.color.a;
				return t => {
					Color c = target.color;
					c.a = start + (endValue - start) * t;
					target.color = c;
				};
			});
		}
	}
}
