/*
 * Shakes this object vertically by 32 × force units over 0.2 × force seconds; for example, force 2
 * gives 64 units over 0.4 seconds.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ShakeCam : MonoBehaviour
{
    public void ShakeMe(int force)
    {
        // Finishes any shake still running first, so shakes don't stack.
        DG.Tweening.DOTween.Complete("Shake");
        gameObject.transform.DOPunchPosition(new Vector3(0, 32 * force, 0), 0.2f * force, 10, 90).SetId("Shake");
    }
}
