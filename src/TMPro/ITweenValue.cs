/*
 * Internal tween target: it takes progress as a float and exposes its duration, time-scale flag
 * and validity check.
 */
namespace TMPro
{
	internal interface ITweenValue
	{
		void TweenValue(float floatPercentage);

		bool ignoreTimeScale
		{
			get;
		}

		float duration
		{
			get;
		}

		bool ValidTarget();
	}
}
