/*
 * Moves its GameObject to the mouse position each frame while the cursor is in the game view
 * during Crawler state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Elvavel;
using TELNODOR;

public class Selector : MonoBehaviour
{
	private Vector2 mousePos;
	private Vector2 newPos;
    private int decalPosX;
    private int decalPosY;
    private static Vector2 CURSOR_DESTIONATION_INVALID = new Vector2(-1, -1);
    private Vector2 cursorDestination = CURSOR_DESTIONATION_INVALID;
    public int myRange = 1;

    public void Start()
    {
        mousePos = new Vector2();
    }

    public void Update()
    {
        // The && order means MousePosition is only called when both earlier checks pass; otherwise
        // mousePos keeps its last value and the object stays where it was.
        if (Utilities.MouseInGameView() && Main.MyState == GameState.Crawler && Utilities.MousePosition(ref mousePos))
        {
            cursorDestination = mousePos;
        }

        gameObject.transform.position = new Vector3(mousePos.x, mousePos.y, 1);
    }
}
