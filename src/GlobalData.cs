/*
 * An empty MonoBehaviour whose Start and Update methods do nothing.
 */
using UnityEngine;

public class GlobalData : MonoBehaviour {
    void Start () {}
    void Update () {}
}//EoC
