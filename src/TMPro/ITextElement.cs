/*
 * Contract for a text element: a shared Material, a rebuild for a CanvasUpdate stage, and an
 * instance ID.
 */
using UnityEngine;
using UnityEngine.UI;
namespace TMPro
{
	public interface ITextElement
	{
		Material sharedMaterial
		{
			get;
		}

		void Rebuild(CanvasUpdate update);

		int GetInstanceID();
	}
}
