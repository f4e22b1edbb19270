/*
 * Shows or hides its own game object through two public calls, ShowOn and ShowOff.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnOff : MonoBehaviour
{
    public void ShowOn()
    {
        gameObject.SetActive(true);
    }

    public void ShowOff()
    {
        gameObject.SetActive(false);
    }
}
