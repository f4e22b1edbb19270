/*
 * Jolts a UI element's anchored position by (-20, 20) over half a second, first finishing any
 * earlier jolt so repeated calls never stack.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class GiggleRecT : MonoBehaviour
{
    public void Bounce()
    {
        DG.Tweening.DOTween.Complete("giggle2");
        gameObject.GetComponent<RectTransform>().DOPunchAnchorPos(new Vector3(-20f, 20f, 0f), 0.5f).SetId("giggle2").SetRelative();
    }
}
