using UnityEngine;

public class Rotate : MonoBehaviour
{
   private Vector3 angle;

    public Rotate()
    {
    }

    // Use this for initialization
    void Start()
    {
    	angle = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
    	// Spins 100 degrees per second about Y, whatever the frame rate: at 60 fps, about 1.67
    	// degrees per frame.
    	angle.y += Time.deltaTime * 100;
    	transform.eulerAngles = angle;
    }
}
