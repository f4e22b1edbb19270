/*
 * Plays a flipbook from a texture split into _uvTieX by _uvTieY tiles. It shifts the material's
 * texture offset at _fps frames per second and reads the tiles left to right, starting from the
 * top row.
 */
using UnityEngine;

public class SpriteSheet : MonoBehaviour
{
    public int _uvTieX = 1;
    public int _uvTieY = 1;
    public int _fps = 10;
    Vector2 _size;
    Renderer _myRenderer;
    int _lastIndex = -1;

    // Use this for initialization
    void Start()
    {
        _size = new Vector2(1f / _uvTieX, 1f / _uvTieY);
        _myRenderer = GetComponent<Renderer>();
        if (_myRenderer == null)
        {
            enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with 4×2 tiles at 10 fps and 1.25 seconds, 12 % 8 = 4, which gives column 0,
        // row 1 and offset (0, 0).
        int index = (int)(Time.timeSinceLevelLoad * _fps) % (_uvTieX * _uvTieY);
        Debug.Log(index);
        if (index != _lastIndex)
        {
            int uIndex = index % _uvTieX;
            int vIndex = index / _uvTieX;
            Vector2 offset = new Vector2(uIndex * _size.x, 1.0f - _size.y - vIndex * _size.y);
            _myRenderer.material.SetTextureOffset("_MainTex", offset);
            _myRenderer.material.SetTextureScale("_MainTex", _size);
            _lastIndex = index;
        }
    }
}
