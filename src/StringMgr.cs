/*
 * Holds one display name per item index, reached through the static Instance set in Awake.
 */
using UnityEngine;

public class StringMgr : MonoBehaviour {

	public static StringMgr Instance;

	public string[] itemName = new string[MyProfile.NumItems];

	void Awake() {
		Instance = this;
	}
}
