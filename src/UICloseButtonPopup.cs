/*
 * On click, asks ScreensListener to close the open popup.
 */
using UnityEngine;

public class UICloseButtonPopup : MonoBehaviour {
    void OnClick() {
        ScreensListener.Instance.OnClosePopup();
    }
}
