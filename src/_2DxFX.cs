/*
 * Holds a single static flag, ActiveShadow, which starts out true.
 */
using UnityEngine;

public class _2DxFX : MonoBehaviour {

    public static bool ActiveShadow = true;
	
}
