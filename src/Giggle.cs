using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class Giggle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Bounce(int kil)
    {
        // Snaps any running bounce with this id to its end first so repeated calls do not drift;
        // the id is shared by every Giggle.
        DG.Tweening.DOTween.Complete("giggle");
        gameObject.transform.DOPunchPosition(new Vector3(-20f, 20f, 0f), 0.5f).SetId("giggle").SetRelative();
    }
}
