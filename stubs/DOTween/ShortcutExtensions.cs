// Stand-in for DOTween's shortcut methods (DG.Tweening.ShortcutExtensions and the Sprite and UI modules): the
// DOMove, DOScale, DOPunchPosition, DOPath, DOColor and DOPunchAnchorPos tweens that the scripts start.
using System;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(target, duration, relative =>
			{
				Vector3 from = target.position, to = relative ? from + endValue : endValue;
				return f => target.position = Snap(from + (to - from) * f, snapping);
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(target, duration, relative =>
			{
				Vector3 from = target.localScale, to = relative ? from + endValue : endValue;
				return f => target.localScale = from + (to - from) * f;
			});
		}

		/// <summary>
		/// Shakes the local position toward punch and back, vibrato times, dying away to the start position.
		/// Elasticity (0..1) scales the swings behind the start position.
		/// </summary>
		public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
		{
			return DOTween.To(target, duration, relative =>
			{
				Vector3 from = target.localPosition;
				return f => target.localPosition = Snap(from + punch * Punch(f, vibrato, elasticity), snapping);
			});
		}

		public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
		{
			return DOTween.To(target, duration, relative =>
			{
				Vector2 from = target.anchoredPosition;
				return f =>
				{
					Vector2 p = from + punch * Punch(f, vibrato, elasticity);
					target.anchoredPosition = snapping ? new Vector2(MathF.Round(p.x), MathF.Round(p.y)) : p;
				};
			});
		}

		/// <summary>
		/// Moves the position through the waypoints at an even speed, from where the target is; with SetRelative the
		/// waypoints are offsets from there. CatmullRom goes through them on a smooth curve.
		/// </summary>
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
		{
			var options = new PathOptions { pathType = pathType, mode = pathMode };
			return DOTween.To(target, duration, relative =>
			{
				Vector3 start = target.position;
				var p = new Vector3[path.Length + 1];
				p[0] = start;
				for (int i = 0; i < path.Length; i++) p[i + 1] = relative ? start + path[i] : path[i];
				return f => target.position = options.Evaluate(p, f);
			});
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return DOTween.To(target, duration, relative =>
			{
				Color from = target.color, to = relative ? Add(from, endValue) : endValue;
				return f => target.color = Lerp(from, to, f);
			});
		}

		// Also TMP_Text (TextMeshPro, TextMeshProUGUI), which is a Graphic.
		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return DOTween.To(target, duration, relative =>
			{
				Color from = target.color, to = relative ? Add(from, endValue) : endValue;
				return f => target.color = Lerp(from, to, f);
			});
		}

		// vibrato swings, each smaller than the one before: 1 at the first peak, 0 at the start and at the end.
		static float Punch(float f, int vibrato, float elasticity)
		{
			int n = Math.Max(1, vibrato);
			float s = MathF.Sin(f * MathF.PI * n) * (n - Math.Min(n - 1, (int)(f * n))) / n;
			return s < 0f ? s * Math.Clamp(elasticity, 0f, 1f) : s;
		}

		static Vector3 Snap(Vector3 v, bool snapping)
		{
			return snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
		}

		static Color Add(Color a, Color b)
		{
			return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
		}

		static Color Lerp(Color a, Color b, float f)
		{
			return new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f);
		}
	}
}
