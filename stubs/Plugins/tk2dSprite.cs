// Stand-in for 2D Toolkit's tk2dSprite: a sprite component, only named by a field (BlitToDie).
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
}
