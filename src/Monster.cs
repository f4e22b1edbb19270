using UnityEngine;

/// <summary>
/// No behaviour of its own yet.
/// </summary>
public class Monster : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
