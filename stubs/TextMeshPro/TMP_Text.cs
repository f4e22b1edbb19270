// Stand-in for TextMeshPro's TMPro.TMP_Text, TextMeshPro and TextMeshProUGUI: a UI graphic that holds its text (the colour is the Graphic's).
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
	}

	// The text in the world (drawn by a mesh renderer in Unity).
	public class TextMeshPro : TMP_Text
	{
	}

	// The text on a canvas.
	public class TextMeshProUGUI : TMP_Text
	{
	}
}
