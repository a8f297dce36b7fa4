/*
 * Exposes one float that the inspector shows as a slider limited to 0 through 10.
 */
using UnityEngine;

public class RangedSlider : MonoBehaviour {
	[Range(0,10)]
	public float myFloat;
}
