/*
 * Keeps this object positioned at a chosen transform plus an offset, and picks the target, offset
 * and scale from the current screen orientation. Start records the starting scale and places the
 * object once at the landscape target. Update then repositions it every frame unless onlyOnce is
 * set.
 */
using UnityEngine;

public class AttachToTransform : MonoBehaviour
{
	[SerializeField]
	private Transform target;

	[SerializeField]
	private Transform targetPortrait;

	[SerializeField]
	private Transform targetPortraitFallback;

	[SerializeField]
	private Vector3 offset;

	private bool useOffsetPortrait;

	[SerializeField]
	private Vector3 offsetPortrait;

	private bool useOffsetFallback;

	[SerializeField]
	private Vector3 offsetPortraitFallback;

	private Vector3 origScale;

	[SerializeField]
	private bool useScalePortrait;

	[SerializeField]
	private bool useScalePortraitFallback;

	[SerializeField]
	private Vector3 scalePortrait = Vector3.one;

	[SerializeField]
	private Vector3 scalePortraitFallback = Vector3.one;

	[SerializeField]
	private bool onlyOnce;

	private void Start()
	{
		// The scale is captured here so that Update can restore it whenever no custom portrait
		// scale applies.
		origScale = base.transform.localScale;
		base.transform.position = target.transform.position + offset;
	}

	private void Update()
	{
		if (onlyOnce)
		{
			return;
		}
		// In portrait with a portrait target set, an inactive target makes the fallback target and
		// its offset be used instead.
		if (targetPortrait != null && OrientationMgr.Instance.CurrentOrientation == MyOrientation.Portrait)
		{
			if (targetPortrait.gameObject.activeInHierarchy)
			{
				base.transform.position = targetPortrait.transform.position + offsetPortrait;
				base.transform.localScale = origScale;
				if (useScalePortrait)
				{
					base.transform.localScale = scalePortrait;
				}
			}
			else
			{
				base.transform.position = targetPortraitFallback.transform.position + offsetPortraitFallback;
				base.transform.localScale = origScale;
				if (useScalePortraitFallback)
				{
					base.transform.localScale = scalePortraitFallback;
				}
			}
		}
		else
		{
			// Any orientation other than the two handled cases leaves the position unchanged, but
			// the scale is still reset.
			switch (OrientationMgr.Instance.CurrentOrientation)
			{
			case MyOrientation.Landscape:
				base.transform.position = target.transform.position + offset;
				break;
			case MyOrientation.Portrait:
				base.transform.position = target.transform.position + offsetPortrait;
				break;
			}
			base.transform.localScale = origScale;
		}
	}
}
