/*
 * Serializable record of font creation settings, mostly stored as plain ints, plus a two-member
 * enum that marks a distance-transform computation as processing or completed.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace TMPro
{
	[Serializable]
	public struct FontCreationSetting
	{
		public string fontSourcePath;

		public int fontSizingMode;

		public int fontSize;

		public int fontPadding;

		public int fontPackingMode;

		public int fontAtlasWidth;

		public int fontAtlasHeight;

		public int fontCharacterSet;

		public int fontStyle;

		public float fontStlyeModifier;

		public int fontRenderMode;

		public bool fontKerning;
	}

	public enum Compute_DistanceTransform_EventTypes
	{
		Processing,
		Completed
	}
}
