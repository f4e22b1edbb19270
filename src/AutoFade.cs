/*
 * Fades this object's sprite to fully transparent over two seconds, then destroys the object when
 * the tween completes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class AutoFade : MonoBehaviour
{
    private void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().DOColor(Color.clear, 2f).OnComplete(DestroyMe);
    }

    private void DestroyMe()
    {
        Destroy(gameObject);
    }
}
