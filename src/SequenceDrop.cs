/*
 * Pops a floating label and icon: after delay, toMove follows a short curved path relative to
 * where it stands, going left or, when toLeft is false, mirrored to the right. Both texts and the
 * icon then fade to transparent white, and the whole object is destroyed. With the defaults the
 * sequence lasts 0.1 + 1.4 + 1.4 = 2.9 seconds.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class SequenceDrop : MonoBehaviour
{
    [SerializeField] GameObject toMove;
    [SerializeField] TextMeshPro myText;
    [SerializeField] TextMeshPro myTextBlack;
    [SerializeField] SpriteRenderer myIcon;
    [SerializeField] bool toLeft = true;

    [SerializeField] private float duration = 1.4f;
    [SerializeField] private float destroyTime = 1.4f;
    [SerializeField] private float delay = 0.1f;
    [SerializeField] private Ease myEase = Ease.OutBounce;

    /// <summary>
    /// These are offsets from the start point, because the path tween is relative; waypointsright
    /// mirrors their x values.
    /// </summary>
    Vector3[] waypoints =
   {
        new Vector3(0f, 0f, 0f),
        new Vector3(-0.3f, 0.4f, 0f),
        new Vector3(-0.5f, -0.2f, 0f)
    };

    Vector3[] waypointsright =
   {
        new Vector3(0f, 0f, 0f),
        new Vector3(0.3f, 0.4f, 0f),
        new Vector3(0.5f, -0.2f, 0f)
    };

    private void Start()
    {
        Invoke("StartAnim", delay);
    }

    /// <summary>
    /// Keeps the outline copy in myTextBlack identical to myText.
    /// </summary>
    public void ChangeText(string text)
    {
        myText.text = text;
        myTextBlack.text = text;
    }

    void StartAnim()
    {
        if(toLeft == true)
        {
            toMove.transform.DOPath(waypoints, duration, PathType.CatmullRom, PathMode.TopDown2D).SetEase(myEase).SetRelative().OnComplete(ChangeColor);
        }
        else
        {
            toMove.transform.DOPath(waypointsright, duration, PathType.CatmullRom, PathMode.TopDown2D).SetEase(myEase).SetRelative().OnComplete(ChangeColor);
        }
    }

    private void ChangeColor()
    {
        myText.DOColor(new UnityEngine.Color(1f, 1f, 1f, 0f), destroyTime);
        myTextBlack.DOColor(new UnityEngine.Color(1f, 1f, 1f, 0f), destroyTime);
        myIcon.DOColor(new UnityEngine.Color(1f, 1f, 1f,0f), destroyTime);
        // The destroy is timed to land just as the fades end.
        Invoke("ActiveDestroy", destroyTime);
    }
    private void ActiveDestroy()
    {
        Destroy(gameObject);
    }
}
