// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens run over their duration on the frame
// loop (DOTweenComponent), set their target each frame through the eased fraction, and fire OnComplete at the end.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Linear,
		OutQuad,
		OutBounce
	}

	public enum PathType
	{
		CatmullRom
	}

	public enum PathMode
	{
		TopDown2D
	}

	public abstract class Tween
	{
		internal object id;
		internal UnityEngine.Object target;
		internal float duration;
		internal float elapsed;
		internal Ease ease = Ease.OutQuad;
		internal bool isRelative;
		internal TweenCallback onComplete;
		// Reads the start values (once, when the tween starts, so that SetRelative set after creation counts)
		// and gives back the setter of the target for a fraction 0..1 of the way.
		internal Func<bool, Action<float>> setup;
		Action<float> apply;

		internal bool TargetGone => target == null;

		// Moves the tween on by dt; true when it has ended.
		internal bool Advance(float dt)
		{
			if (apply == null) apply = setup(isRelative);
			elapsed += dt;
			if (elapsed < duration - 0.0001f)
			{
				apply(Evaluate(ease, elapsed / duration));
				return false;
			}
			apply(1f);
			return true;
		}

		static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.OutBounce:
					if (t < 1f / 2.75f) return 7.5625f * t * t;
					if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f;
					return 7.5625f * t * t + 0.984375f;
				default: return -t * (t - 2f);
			}
		}
	}

	public class Tweener : Tween
	{
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent runner;

		internal static Tweener To(UnityEngine.Object target, float duration, Func<bool, Action<float>> setup)
		{
			if (runner == null)
			{
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			var t = new Tweener { target = target, duration = duration, setup = setup };
			tweens.Add(t);
			return t;
		}

		// Called once a frame by DOTweenComponent. A tween whose target is destroyed stops without its callback.
		internal static void Update(float dt)
		{
			foreach (var t in tweens.ToArray())
			{
				if (!tweens.Contains(t)) continue;
				if (t.TargetGone) tweens.Remove(t);
				else if (t.Advance(dt)) End(t);
			}
		}

		static void End(Tween t)
		{
			tweens.Remove(t);
			t.onComplete?.Invoke();
		}

		/// <summary>
		/// Sends every tween with this id or target (or this tween itself) to its end at once and fires its
		/// OnComplete. Returns how many were completed.
		/// </summary>
		public static int Complete(object targetOrId)
		{
			if (targetOrId == null) return 0;
			int n = 0;
			foreach (var t in tweens.ToArray())
			{
				if (!tweens.Contains(t) || !(t == targetOrId || targetOrId.Equals(t.id) || targetOrId.Equals(t.target))) continue;
				if (t.TargetGone) { tweens.Remove(t); continue; }
				t.Advance(t.duration);
				End(t);
				n++;
			}
			return n;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetId<T>(this T t, object id) where T : Tween
		{
			t.id = id;
			return t;
		}

		// The end value (or the path's waypoints) is taken as an offset from the start value.
		public static T SetRelative<T>(this T t) where T : Tween
		{
			t.isRelative = true;
			return t;
		}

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
	}
}
