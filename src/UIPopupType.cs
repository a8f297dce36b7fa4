/*
 * Attaches a PopupType value to a game object; it has no behaviour of its own.
 */
using UnityEngine;

public class UIPopupType : MonoBehaviour {
	public PopupType popupType;
}
