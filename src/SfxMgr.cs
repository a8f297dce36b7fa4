/*
 * Plays a sound effect by type through one AudioSource, using a clip and a pitch range set for
 * each type.
 */
using UnityEngine;

public class SfxMgr : MonoBehaviour {

	private AudioSource audioSource;

	public static SfxMgr Instance;

	/// <summary>
	/// Both arrays are indexed by the SfxType value and sized to the number of enum members.
	/// </summary>
	public AudioClip[] clip = new AudioClip[System.Enum.GetValues(typeof(SfxType)).Length];
	public Vector2[] pitch = new Vector2[System.Enum.GetValues(typeof(SfxType)).Length];


	void Awake() {
		Instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	/// <summary>
	/// The x and y values of pitch are the range bounds, so a range of (0.9, 1.1) gives a random
	/// pitch between 0.9 and 1.1.
	/// </summary>
	public void PlaySfx(SfxType type) {

		// Randomly pitches each sound.
		audioSource.pitch = Random.Range(pitch[(int)type].x, pitch[(int)type].y);

		audioSource.PlayOneShot(clip[(int)type]);
	}
}
