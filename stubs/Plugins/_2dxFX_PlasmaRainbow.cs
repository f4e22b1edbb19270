// Stand-in for 2DxFX's _2dxFX_PlasmaRainbow: a sprite effect that the scripts only switch on and off (enabled).
using UnityEngine;

public class _2dxFX_PlasmaRainbow : MonoBehaviour
{
}
