// Stand-in for Logs Viewer's Reporter: the in-game log window, drawn by ReporterGUI's OnGUI. There is no screen to
// draw on, and Debug.Log already writes to standard output.
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public void OnGUIDraw()
	{
	}
}
