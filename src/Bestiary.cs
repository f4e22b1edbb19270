/*
 * Unity component holding an actor reference and a sprite, both set through the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bestiary : MonoBehaviour {

	public Elvavel.Actor refActor;
	public Sprite refSprite;

    public Bestiary(){}
}
