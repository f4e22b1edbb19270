/*
 * Destroys its own game object whenever ActiveDestroy is called.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DestroyMe : MonoBehaviour
{
    public void ActiveDestroy()
    {
        Destroy(gameObject);
    }
}
