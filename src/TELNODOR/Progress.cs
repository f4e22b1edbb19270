/*
 * Plain data holders. Stat keeps a stat's base, current, bounds and per-level gain. Data keeps a
 * 30×5×7 integer grid and a volume that starts at 100.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;


namespace TELNODOR
{
	public class Stat
	{
		[SerializeField]
		public float Base;
        [SerializeField]
		public float Actual;
        [SerializeField]
		public float Min;
        [SerializeField]
		public float Max;
        [SerializeField]
		public float IncreasePerLevel;

		/// <summary>
		/// The current value is passed last, though it is the second field.
		/// </summary>
		public Stat(float sBase, float min, float max, float perLevel, float actual)
		{
			Base = sBase;
			Actual = actual;
			Min = min;
			Max = max;
			IncreasePerLevel = perLevel;
		}

	}

	public class Data
	{
		public int[,,] template;
		
		public float Volume = 100;

		public Data()
		{
			Volume = 100;
			template = new int[30, 5, 7];
		}
	}
}
