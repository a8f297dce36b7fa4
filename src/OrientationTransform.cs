/*
 * Adjusts this object's rotation, local position and local scale to the current orientation, and
 * each of the three has its own flag. Awake saves the starting transform as the landscape state.
 * OnEnable and OnOrientationChange then apply either that state or the portrait values. Scale can
 * instead come from per-screen factors, chosen by comparing the height-to-width ratio with four
 * fixed values. In portrait, the position can come from the tutorial manager's table for the
 * current tutorial instead of portraitPos.
 */
using UnityEngine;

public class OrientationTransform : MonoBehaviour
{
    private Quaternion origRot;
    private Vector3 origScale;
    private Vector3 origPos;
    [SerializeField]
    private bool useRot;
    [SerializeField]
    private Vector3 portraitRot;
    [SerializeField]
    private bool useScale;
    [SerializeField]
    private bool usePos;
    [SerializeField]
    private bool useCharacterPortraitPos;

    [SerializeField]
    private Vector3 portraitScale = Vector3.one;
    [SerializeField]
    private Vector3 portraitPos = Vector3.zero;

    [SerializeField]
    private bool useSpecificScaleFactors = false;
    [SerializeField]
    private float Android320x480ScaleFactor = 1f;
    [SerializeField]
    private float Android800x1280ScaleFactor = 1f;
    [SerializeField]
    private float iPadLanscapeScaleFactor = 1f;
    [SerializeField]
    private float iPadPortraitScaleFactor = 1f;

    void Awake()
    {
        // Rotation is saved and restored in world space, while scale and position use local space.
        origRot = transform.rotation;
        origScale = transform.localScale;
        origPos = transform.localPosition;
    }
    void OnEnable()
    {
        OnOrientationChange();
    }

    public void OnOrientationChange()
    {
        if (!OrientationMgr.Instance) return;

        bool isDeviceIphone4 = false;
        bool isDeviceIpad = false;
        bool isDeviceX153 = false;
        bool isDeviceX160 = false;

        // Height is divided by width. A screen 320 wide and 480 tall gives 1.5 (isDeviceX153), and
        // 800 by 1280 gives 1.6 (isDeviceX160). A screen 1024 wide and 768 tall gives 0.75
        // (isDeviceIphone4), and 768 by 1024 gives 1.3333334 (isDeviceIpad).
        float aspectRatio = (float)Screen.height / Screen.width;
        // The 0.001 tolerance absorbs float rounding. A ratio such as 1.7778 for a 16:9 screen
        // sets no flag, so that screen uses plain origScale when specific factors are on.
        float epsilon = 0.001f;
        if(Mathf.Abs(aspectRatio-1.5f) < epsilon)
        {
            isDeviceX153 = true;
        }
        else if(Mathf.Abs(aspectRatio-1.6f) < epsilon)
        {
            isDeviceX160 = true;
        }
        else if(Mathf.Abs(aspectRatio-0.75f) < epsilon)
        {
            isDeviceIphone4 = true;
        }
        else if(Mathf.Abs(aspectRatio-1.3333334f) < epsilon)
        {
            isDeviceIpad = true;
        }

        switch (OrientationMgr.Instance.CurrentOrientation)
        {
            case MyOrientation.Landscape:

                // When a flag is off, that property keeps whatever value it currently has.
                if (useRot)
                {
                    transform.rotation = origRot;

                }

                if(usePos)
                {
                    transform.localPosition = origPos;
                }

                // Specific factors take precedence over useScale. In landscape only the 0.75 ratio
                // gets a factor, iPadLanscapeScaleFactor. Every other ratio restores origScale.
                if (useSpecificScaleFactors)
                {
                    if (isDeviceIphone4)
                    {
                        transform.localScale = origScale * iPadLanscapeScaleFactor;
                    }
                    else
                    {
                        transform.localScale = origScale;
                    }
                }
                else if (useScale)
                {
                    transform.localScale = origScale;
                }
                break;

            case MyOrientation.Portrait:
                if (useRot)
                {
                    // portraitRot holds Euler angles in degrees and is applied as a world
                    // rotation.
                    transform.rotation = Quaternion.Euler(portraitRot);
                }

                if (usePos)
                {
                    if(useCharacterPortraitPos)
                    {
                        // The position comes from UITutorialMgr.characterPortraitPos at the
                        // current tutorial id. This requires the tutorial manager to exist and the
                        // id to be a valid index into that collection.
                        transform.localPosition = UITutorialMgr.Instance.characterPortraitPos[UITutorialMgr.Instance.currentTutorialId];
                    }
                    else
                    {
                        transform.localPosition = portraitPos;
                    }
                }

                // In portrait, ratio 1.3333334 uses iPadPortraitScaleFactor, 1.5 uses
                // Android320x480ScaleFactor and 1.6 uses Android800x1280ScaleFactor. For example,
                // origScale (1,1,1) with a factor of 0.8 on a 1.5 screen becomes (0.8,0.8,0.8).
                // Any other ratio keeps origScale.
                if (useSpecificScaleFactors)
                {
                    if (isDeviceIpad)
                    {
                        transform.localScale = origScale * iPadPortraitScaleFactor;
                    }
                    else if(isDeviceX153)
                    {
                        transform.localScale = origScale * Android320x480ScaleFactor;
                    }
                    else if(isDeviceX160)
                    {
                        transform.localScale = origScale * Android800x1280ScaleFactor;
                    }
                    else
                    {
                        transform.localScale = origScale;
                    }
                }
                else if (useScale)
                {
                    // Without specific factors, portrait scale is set to portraitScale itself, not
                    // to a multiple of origScale.
                    transform.localScale = portraitScale;
                }
                break;
        }
    }
}
