/*
 * Sets this object's Animator to a random playback speed between 0.8 and 1.2, once, in Awake.
 */
using UnityEngine;

public class AnimatorSpeed : MonoBehaviour {

	private Animator anim;

	private Vector2 speedRange = new Vector2(.8f, 1.2f);

	void Awake() {
		anim = GetComponent<Animator>();
		anim.speed = Random.Range(speedRange.x, speedRange.y);
	}

}
