using UnityEngine;

/// <summary>
/// Switches the global state to Editor on Start, which makes the look-changing scripts skip their
/// setup.
/// </summary>
public class ForceEditor : MonoBehaviour {

	void Start () 
	{
		Main.MyState = TELNODOR.GameState.Editor;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
