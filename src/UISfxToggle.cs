/*
 * Mute toggle that treats an AudioListener volume of exactly zero as muted, flips that state
 * through MyProfile, then re-reads the volume to decide which of the on or off icons to show.
 */
using UnityEngine;

public class UISfxToggle : MonoBehaviour {

	[SerializeField]
	private GameObject soundOn;

	[SerializeField]
	private GameObject soundOff;

	void OnEnable() {
		UpdateSoundIcons();
	}

	public void ToggleSfx() {

		if ( AudioListener.volume == 0 ) {
			MyProfile.Instance.SetMuted(false);
		}
		else {
			MyProfile.Instance.SetMuted(true);
		}

		UpdateSoundIcons();

	}

	private void UpdateSoundIcons() {
		if ( AudioListener.volume == 0 ) {
			soundOn.SetActive(false);
			soundOff.SetActive(true);
		}
		else {
			soundOn.SetActive(true);
			soundOff.SetActive(false);
		}
	}

}
