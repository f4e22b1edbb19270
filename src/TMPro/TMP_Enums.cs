/*
 * Enums for text style, font weight, masking, mask offset units and caret side.
 */
using UnityEngine;
using UnityEngine.UI;
namespace TMPro
{
	/// <summary>
	/// Values from Bold up are distinct powers of two, so styles combine with bitwise OR. For
	/// example, Bold | Italic | Underline is 7, and Normal is 0 with no bit set.
	/// </summary>
	public enum FontStyles
	{
		Normal,
		Bold,
		Italic,
		Underline = 4,
		LowerCase = 8,
		UpperCase = 16,
		SmallCaps = 32,
		Strikethrough = 64,
		Superscript = 128,
		Subscript = 256,
		Highlight = 512
	}

	public enum FontWeights
	{
		Thin = 100,
		ExtraLight = 200,
		Light = 300,
		Normal = 400,
		Medium = 500,
		SemiBold = 600,
		Bold = 700,
		Heavy = 800,
		Black = 900
	}

	public enum MaskingTypes
	{
		MaskOff,
		MaskHard,
		MaskSoft
	}

	public enum MaskingOffsetMode
	{
		Percentage,
		Pixel
	}

	public enum CaretPosition
	{
		None,
		Left,
		Right
	}
}
