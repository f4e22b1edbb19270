using UnityEngine;

/// <summary>
/// Entry point for the state.
/// </summary>
public class StateEditor : MonoBehaviour
{
    private void Start()
    {
        // Spawners check this state and do nothing while in the editor.
        Main.MyState = TELNODOR.GameState.Editor;
    }
}
