/*
 * Shows exactly one of two serialized objects, the portrait screen or the landscape screen, to
 * match OrientationMgr's current orientation. The choice is refreshed on Start, on each enable and
 * on OnOrientationChange. Start logs an error when the manager is missing, while OnEnable skips
 * the refresh without a message.
 */
using UnityEngine;

public class OrientationScreen : MonoBehaviour
{

    [SerializeField]
    GameObject screenPortrait;
    [SerializeField]
    GameObject screenLandscape;

    private void Start()
    {
        if (!OrientationMgr.Instance)
        {
            Debug.LogError("OrientationMgr.Instance not set");
            return;
        }

        ShowCurrentOrientation();
    }

    private void OnEnable()
    {
        if (OrientationMgr.Instance) ShowCurrentOrientation();
    }

    public void OnOrientationChange()
    {
        // Skips the swap while this object is inactive; OnEnable shows the right variant once it
        // is enabled again.
        if (!gameObject.activeSelf) return;
        ShowCurrentOrientation();
    }

    private void ShowCurrentOrientation()
    {
        // Any orientation value other than these two leaves both objects as they are.
        switch (OrientationMgr.Instance.CurrentOrientation)
        {
            case MyOrientation.Landscape:
                screenPortrait.SetActive(false);
                screenLandscape.SetActive(true);

                break;
            case MyOrientation.Portrait:
                screenPortrait.SetActive(true);
                screenLandscape.SetActive(false);

                break;
        }
    }



}
