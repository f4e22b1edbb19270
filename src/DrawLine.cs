/*
 * Lets the player draw a rune by dragging between up to eight nodes, stretching a UI segment from
 * each node toward the next. StartDraw opens a stroke on the first node, SwitchDraw pins the
 * current segment to each new node reached and moves on, and Update stretches the active segment
 * to the pointer until the button is released. MyChoices records the nodes visited in the current
 * stroke so no node is joined twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DrawLine : MonoBehaviour
{
    #pragma warning disable 0649

    [SerializeField] private GameObject MySound;
    /// <summary>
    /// Node numbers are one-based: node n uses MyLines[n - 1], MyRecTransforms[n - 1] and Flames[n
    /// - 1].
    /// </summary>
    [SerializeField] private GameObject[] MyLines = new GameObject[8];
    [SerializeField] private GameObject[] Flames = new GameObject[9];
    /// <summary>
    /// Each RectTransform is the visible segment of the matching line; its width becomes the
    /// segment length and its height lineWidth.
    /// </summary>
    [SerializeField] private RectTransform[] MyRecTransforms = new RectTransform[8];

    #pragma warning restore 0649

    public float lineWidth = 4;

    /// <summary>
    /// One-based number of the node whose segment follows the pointer; 0 until a stroke starts.
    /// </summary>
    private int ActiveLine;
    private bool isDrawing;
    private List<int> MyChoices;

    private Vector3 _initialPosition;
    private Vector3 _currentPosition;
    private Vector3 differenceVector;

    // Start is called before the first frame update
    public void Start()
    {
        for (int i = 0; i < 8; i++)
        {
            MyRecTransforms[i].sizeDelta = Vector2.zero;
            // A left-centre pivot makes the segment grow outward from its node when only its width
            // and rotation change.
            MyRecTransforms[i].pivot = new Vector2(0, 0.5f);
            MyLines[i].SetActive(false);
        }
        for (int i = 0; i < 9; i++)
        {
            Flames[i].SetActive(false);
        }
        ActiveLine = 0;
        isDrawing = false;
        MySound.GetComponent<AudioSource>().volume = Main.SoundVolume;
        MySound.SetActive(false);
        MyChoices = new List<int>();
    }

    public void StartDraw(int numi)
    {
        // A stroke opens only when none is running, the game is in the Crawler state and
        // Main.SpellDown is false.
        if(!isDrawing && Main.MyState == TELNODOR.GameState.Crawler && !Main.SpellDown)
        {
            ActiveLine = numi;
            isDrawing = true;
            // The start point is in this object's local rect space, the same space as the pointer
            // position read in Update.
            _initialPosition = GetCurrentRectPos(MyLines[ActiveLine - 1]);
            Elvavel.ELVAVEL_UI.instance.CastRuneNum(numi);

            MyLines[ActiveLine - 1].SetActive(true);
            Flames[ActiveLine - 1].SetActive(true);
            MySound.SetActive(true);

            MyChoices.Add(numi);
        }       
    }

    public void SwitchDraw(int numi)
    {
        bool isalready = false;
        // Calls outside a stroke, or for the node that is already active, are ignored.
        if(isDrawing && numi != ActiveLine)
        {
            for (int i = 0; i < MyChoices.Count; i++)
            {
                if (numi == MyChoices[i])
                {
                    isalready = true;
                }
            }
            if (!isalready)
            {
                // Pins the current segment between its node and the new one; for example, a node
                // 30 right and 40 up gives width 50 at about 53.13 degrees.
                Vector3 ourV = GetCurrentRectPos(MyLines[numi - 1]) - GetCurrentRectPos(MyLines[ActiveLine - 1]);
                MyRecTransforms[ActiveLine - 1].sizeDelta = new Vector2(ourV.magnitude, lineWidth);
                float rotation = Mathf.Atan2(ourV.y, ourV.x) * 180 / Mathf.PI;
                MyRecTransforms[ActiveLine - 1].rotation = Quaternion.Euler(0f, 0f, rotation);

                ActiveLine = numi;
                MyChoices.Add(numi);

                Flames[ActiveLine - 1].SetActive(true);
                MyLines[ActiveLine - 1].SetActive(true);
                Elvavel.ELVAVEL_UI.instance.CastRuneNum(numi);
                // The new node becomes the anchor of the segment that now follows the pointer.
                _initialPosition = GetCurrentRectPos(MyLines[ActiveLine - 1]);
            }
        }
    }

    public void Update()
    {
        if (isDrawing)
        {
            if (Input.GetMouseButton(0))
            {
                // Redrawn every frame while the button is held: the length is the distance from
                // the anchor node to the pointer, and the angle comes from Atan2, converted to
                // degrees.
                _currentPosition = GetCurrentRectMousePosition;
                differenceVector = _currentPosition - _initialPosition;
                MyRecTransforms[ActiveLine-1].sizeDelta = new Vector2(differenceVector.magnitude, lineWidth);
                float rotation = Mathf.Atan2(differenceVector.y, differenceVector.x) * 180 / Mathf.PI;
                MyRecTransforms[ActiveLine-1].rotation = Quaternion.Euler(0f, 0f, rotation);
            }

            else if (Input.GetMouseButtonUp(0))
            {
                // Nodes were already reported one at a time through CastRuneNum; PrecastSpell runs
                // before the stroke state is cleared, and clearing it lets StartDraw accept a new
                // stroke.
                Elvavel.ELVAVEL_UI.instance.PrecastSpell();

                for (int i = 0; i < MyLines.Length; i++)
                {
                    MyLines[i].SetActive(false);
                }
                isDrawing = false;
                MySound.SetActive(false);
                MyChoices.Clear();
            }
        }
    }

    private Vector3? GetCurrentMousePosition()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        var plane = new Plane(Vector3.forward, Vector3.zero);
        float distance;
        if (plane.Raycast(ray, out distance))
        {
            return ray.GetPoint(distance);
        }
        return null;
    }

    private RectTransform rectTransform
    {
        get { return transform as RectTransform; }
    }

    private Vector2 GetCurrentRectMousePosition
    {
        get
        {
            Vector2 localpos;
            // Uses the parent canvas's camera so the conversion matches the canvas render mode.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, Input.mousePosition, GetComponentInParent<Canvas>().worldCamera, out localpos);
            return localpos;
        }
    }

    private Vector2 GetCurrentRectPos(GameObject thisRect)
    {
        Vector2 localpos;
        // The node's transform position is converted as a screen point into the same local space
        // as the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, thisRect.transform.position, GetComponentInParent<Canvas>().worldCamera, out localpos);
        return localpos;
    }

    private Vector2 GetCurrentRectPos3D(GameObject thisRect)
    {
        Vector3 localpos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, thisRect.transform.position, GetComponentInParent<Canvas>().worldCamera, out localpos);
        return (Vector2)localpos;
    }

}
