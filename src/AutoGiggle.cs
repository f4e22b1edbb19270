using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class AutoGiggle : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        // First shake after two seconds, then every four; each punch lasts half a second.
        InvokeRepeating("repeatGigle", 2f, 4f);
    }

    private void repeatGigle()
    {
        gameObject.transform.DOPunchPosition(new Vector3(-5f, 5f, 0f), 0.5f).SetRelative();
    }
}
