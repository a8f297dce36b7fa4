/*
 * Each time the object is enabled, reapplies per-orientation settings to a scroll view: the
 * UIPanel's clip softness, whether dragging is on and, in landscape only, the local position saved
 * in Awake. The work runs in a coroutine that starts at the end of the enabling frame. It then
 * waits two more frame ends before calling ResetPosition.
 */
using UnityEngine;
using System.Collections;

public class OrientationScrollView : MonoBehaviour
{
    private Vector3 origPos;

    [SerializeField]
    bool restoreLanscapePos = false;

    [SerializeField]
    bool useSoftnessL = false;
    [SerializeField]
    Vector2 softnessL;
    [SerializeField]
    bool useSoftnessP = false;
    [SerializeField]
    Vector2 softnessP;

    UIScrollView scrollView;
    UIPanel panel;

    [SerializeField]
    bool dragPortrait = true;
    [SerializeField]
    bool dragLandscape = true;


    void Awake()
    {
        origPos = transform.localPosition;
        scrollView = GetComponent<UIScrollView>();
        panel = GetComponent<UIPanel>();
    }
    public void OnEnable()
    {
        StartCoroutine(DelayedReset());
    }

    IEnumerator DelayedReset()
    {
        // Nothing is changed until the end of the frame in which the object was enabled.
        yield return new WaitForEndOfFrame();

        if (OrientationMgr.Instance.CurrentOrientation == MyOrientation.Portrait)
        {
            if (useSoftnessP)
            {
                panel.clipSoftness = softnessP;
            }

            // Disabling the UIScrollView component turns off drag scrolling while the panel stays
            // visible and clipped.
            scrollView.enabled = dragPortrait;
        }
        else if (OrientationMgr.Instance.CurrentOrientation == MyOrientation.Landscape)
        {
            if (useSoftnessL)
            {
                panel.clipSoftness = softnessL;
            }

            // The saved position is restored only in landscape. Portrait keeps whatever local
            // position the object has.
            if (restoreLanscapePos)
            {
                transform.localPosition = origPos;
            }

            scrollView.enabled = dragLandscape;
        }

        // Two more frame ends pass before ResetPosition, so it runs after the softness, position
        // and enabled changes above.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        scrollView.ResetPosition();
    }

}
