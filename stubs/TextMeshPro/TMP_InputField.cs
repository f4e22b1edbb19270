// Stand-in for TextMeshPro's TMPro.TMP_InputField: a selectable that holds the typed text.
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_InputField : Selectable
	{
		public string text { get; set; } = "";

		// Gives the field the keyboard focus in Unity; the host types through `call`, so there is nothing to do.
		public void ActivateInputField()
		{
		}
	}
}
