// Stand-in for TextMeshPro's TMPro.TMP_Dropdown: a selectable that holds the index of the chosen option.
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Dropdown : Selectable
	{
		public int value { get; set; }
	}
}
