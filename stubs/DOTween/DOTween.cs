// Stand-in for DOTween (DG.Tweening): the tween engine. Tweens advance every frame from the Update of a
// hidden "[DOTween]" GameObject, by scaled time or (after SetUpdate(UpdateType.Normal, true)) unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Unset, Linear, OutQuad, OutCubic }

	public enum UpdateType { Normal }

	public abstract class Tween
	{
		internal Component target;
		internal float duration;
		internal float elapsed;
		internal Ease ease = Ease.OutQuad;
		internal bool isIndependentUpdate;
		internal TweenCallback onComplete;
		// Reads the start value and returns the setter for an eased position 0..1; run at the first advance.
		internal Func<Action<float>> startup;
		internal Action<float> apply;
		internal bool active = true;
	}

	public class Tweener : Tween
	{
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
		{
			t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}
	}

	public static class DOTween
	{
		static DOTweenComponent runner;
		static List<Tween> tweens = new List<Tween>();

		/// <summary>Stops the target's tweens where they are, without completing them.</summary>
		public static int Kill(object targetOrId)
		{
			return kill(targetOrId, false);
		}

		internal static int kill(object target, bool complete)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray()) {
				if (t.active && (object)t.target == target) {
					if (complete) {
						finish(t);
					} else {
						t.active = false;
						tweens.Remove(t);
					}
					n++;
				}
			}
			return n;
		}

		internal static Tweener to(Component target, float duration, Func<Action<float>> startup)
		{
			if (runner == null) {
				tweens.Clear();
				runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			}
			Tweener t = new Tweener();
			t.target = target;
			t.duration = duration;
			t.startup = startup;
			tweens.Add(t);
			return t;
		}

		internal static void update()
		{
			foreach (Tween t in tweens.ToArray()) {
				if (!t.active) {
					continue;
				}
				if (t.target == null) {
					t.active = false;
					tweens.Remove(t);
					continue;
				}
				if (t.apply == null) {
					t.apply = t.startup();
				}
				t.elapsed += t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
				if (t.duration <= 0f || t.elapsed >= t.duration) {
					finish(t);
				} else {
					t.apply(evaluate(t.ease, t.elapsed / t.duration));
				}
			}
		}

		static void finish(Tween t)
		{
			t.active = false;
			tweens.Remove(t);
			if (t.target == null) {
				return;
			}
			if (t.apply == null) {
				t.apply = t.startup();
			}
			t.apply(1f);
			if (t.onComplete != null) {
				t.onComplete();
			}
		}

		static float evaluate(Ease ease, float x)
		{
			switch (ease) {
				case Ease.Linear:
					return x;
				case Ease.OutCubic:
					return 1f - (1f - x) * (1f - x) * (1f - x);
				default:
					return 1f - (1f - x) * (1f - x);
			}
		}
	}
}

namespace DG.Tweening.Core
{
	/// <summary>The hidden runner whose Update advances every tween once a frame.</summary>
	public class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.update();
		}
	}
}
