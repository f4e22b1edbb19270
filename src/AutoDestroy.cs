using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AutoDestroy : MonoBehaviour
{
    public float timer;

    // Start is called before the first frame update
    public void Start()
    {
        // Destroys the whole GameObject timer seconds after it starts.
        Invoke("ActiveDestroy", timer);
    }

    public void ActiveDestroy()
    {
        Destroy(gameObject);
    }
}
