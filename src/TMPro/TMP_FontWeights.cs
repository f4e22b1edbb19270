/*
 * Serializable pair of font assets: one regular typeface and one italic typeface.
 */
using System;
using UnityEngine.UI;
namespace TMPro
{
	[Serializable]
	public struct TMP_FontWeights
	{
		public TMP_FontAsset regularTypeface;

		public TMP_FontAsset italicTypeface;
	}
}
