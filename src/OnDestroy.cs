/*
 * Fades a label out and then removes it: OnDestroyMe tweens myText to transparent white over
 * destroyTime and destroys the whole object as that fade ends.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class OnDestroy : MonoBehaviour
{
    public TextMeshPro myText;
    public GameObject myobject;
    public float destroyTime = 0.5f;

    private void Awake()
    {
        // myobject always starts at its parent's origin.
        myobject.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
    }

    public void OnDestroyMe()
    {
        ChangeColor();
    }

    private void ChangeColor()
    {
        myText.DOColor(new UnityEngine.Color(1f, 1f, 1f,0f), destroyTime);
        Invoke("ActiveDestroy", destroyTime);
    }
    private void ActiveDestroy()
    {
        Destroy(gameObject);
    }
}
