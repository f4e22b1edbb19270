// Stand-in for DOTween's DG.Tweening.Core.DOTweenComponent: the hidden object, kept across scene loads, whose
// Update moves every tween on by the frame's time.
using UnityEngine;

namespace DG.Tweening.Core
{
	public class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime);
		}
	}
}
