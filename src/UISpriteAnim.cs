/*
 * Plays a ten-frame sprite animation at 5 frames per second after a random idle wait of 15 to 60
 * seconds, then waits again. Update either counts down the wait or steps through frames, and Reset
 * puts it back into the waiting state.
 */
using UnityEngine;

public class UISpriteAnim : MonoBehaviour {

	private UISprite sprite;
	private string prefix;

	private int fps = 5;
	private int numFrames = 10;
	private float animWaitTime;
	private Vector2 animWaitRange = new Vector2(15, 60);

	private float timer;
	private bool playingAnim;

	private int currentFrame;

	void Awake() {
		sprite = GetComponent<UISprite>();

		// Drops the last two characters of the starting sprite name. UpdateSprite then appends a
		// two-digit frame number from 00 to 09.
		prefix = sprite.spriteName.Substring(0, sprite.spriteName.Length - 2);

		Reset();
	}

	private void Reset() {
		animWaitTime = Random.Range(animWaitRange.x, animWaitRange.y);
		playingAnim = false;

		timer = 0;

		currentFrame = 0;
	}

	void Update () {

		if ( playingAnim ) {
			bool resetAnim = false;

			timer += Time.deltaTime;

			if ( timer >= (1f / fps) ) {

				timer = 0;

				UpdateSprite();

				currentFrame++;

				if ( currentFrame >= numFrames ) {
					resetAnim = true;
				}
			}

			if ( resetAnim == true ) {
				Reset();
			}
		}
		else {
			animWaitTime -= Time.deltaTime;

			if ( animWaitTime <= 0 ) {
				playingAnim = true;
			}
		}

	}

	private void UpdateSprite() {
		sprite.spriteName = prefix + currentFrame.ToString("00");
	}
}
