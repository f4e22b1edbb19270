// Stand-in for DOTween's DG.Tweening.Plugins.Options.PathOptions: how a DOPath tween goes through its points.
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
	public struct PathOptions
	{
		public PathType pathType;
		// TopDown2D only says how a path tween would turn its target, which these tweens don't do.
		public PathMode mode;

		/// <summary>
		/// The point at fraction f (0..1) of the way along p, each segment taking its share of the length; a
		/// Catmull-Rom segment from p[i] to p[i + 1] is shaped by the points on either side.
		/// </summary>
		internal Vector3 Evaluate(Vector3[] p, float f)
		{
			f = f < 0f ? 0f : f > 1f ? 1f : f;
			var len = new float[p.Length - 1];
			float total = 0f;
			for (int i = 0; i < len.Length; i++) total += len[i] = (p[i + 1] - p[i]).magnitude;
			if (total <= 0f) return p[p.Length - 1];
			float d = f * total;
			for (int i = 0; i < len.Length; i++)
			{
				if (d > len[i] && i < len.Length - 1) { d -= len[i]; continue; }
				if (len[i] <= 0f) continue;
				float u = d / len[i];
				Vector3 p0 = p[i > 0 ? i - 1 : i], p1 = p[i], p2 = p[i + 1], p3 = p[i + 2 < p.Length ? i + 2 : i + 1];
				return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
			}
			return p[p.Length - 1];
		}
	}
}
