/*
 * Plays a named sound on start, then destroys its GameObject after duration.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	public string SoundEffect;
	public float duration;
	void Start(){
		Invoke ("DestroyME", duration);
		AudioController.Play(SoundEffect);
	}
	
	void DestroyME(){
		Destroy (this.gameObject);
	}
}
