// Stand-in for NGUI (UI library): slider value and the rotation tween type.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public float value;
}

public class TweenRotation : MonoBehaviour
{
}
