/*
 * Holds per-item atlases, sprite names and ConArtistsSprites entries, one slot per item index,
 * reached through the static Instance.
 */
using UnityEngine;

public class SpriteMgr : MonoBehaviour {

	public static SpriteMgr Instance;

	public UIAtlas[] 				itemAtlas = new UIAtlas[MyProfile.NumItems];
	public string[] 				itemSprite = new string[MyProfile.NumItems];

	public ConArtistsSprites[] 		conArtists = new ConArtistsSprites[MyProfile.NumItems];

	void Awake() {
		Instance = this;
	}
}
