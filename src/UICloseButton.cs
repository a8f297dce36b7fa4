/*
 * On click, closes whichever screen ScreensListener has on top.
 */
using UnityEngine;

public class UICloseButton : MonoBehaviour {
    void OnClick() {
        ScreensListener.Instance.CloseTopScreen();
    }
}
