/*
 * Awake caches the Reporter on the same GameObject, and each OnGUI call hands drawing to its
 * OnGUIDraw.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
	private Reporter reporter;
    public ReporterGUI()
    {
    }

    // Use this for initialization
    void Awake()
    {
    	reporter = gameObject.GetComponent<Reporter>();
    }

   void OnGUI()
    {
    	reporter.OnGUIDraw();
    }
}
