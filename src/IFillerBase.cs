/*
 * Keeps a column count and an item array for subclasses. In Awake it records the height of the
 * bounds of the nearest UIScrollView, searching this object and its parents, in origSizeY.
 */
using UnityEngine;

public class IFillerBase : MonoBehaviour
{
    public int numCols = 6;
    [HideInInspector]
    public IItemBase[] items;

    private UIScrollView scrollView;

    [HideInInspector]
    public float origSizeY;

    public virtual void Awake()
    {
        scrollView = GetComponentInParent<UIScrollView>();
        origSizeY = scrollView.bounds.size.y;
    }
}
