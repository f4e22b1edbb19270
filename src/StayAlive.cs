using UnityEngine;

/// <summary>
/// Stays alive.
/// </summary>
public class StayAlive : MonoBehaviour
{
    private void Awake()
    {
        // Keeps this object across scene loads.
        DontDestroyOnLoad(gameObject);
    }
}
