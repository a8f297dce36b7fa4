// Stand-in for NGUI (UI library): panels and scroll views; the bounds are measured from the widgets' boxes.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipSoftness;
}

public class UIScrollView : MonoBehaviour
{
    private Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.localPosition;
    }

    // Box of the active widgets under it, each centred on its position relative to the scroll view.
    public Bounds bounds
    {
        get
        {
            bool any = false;
            Vector3 min = Vector3.zero, max = Vector3.zero;
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                Vector3 p = Vector3.zero;
                for (Transform t = w.transform; t != null && t != transform; t = t.parent)
                    p += t.localPosition;
                Vector3 lo = new Vector3(p.x - w.width / 2f, p.y - w.height / 2f, p.z);
                Vector3 hi = new Vector3(p.x + w.width / 2f, p.y + w.height / 2f, p.z);
                min = any ? new Vector3(System.Math.Min(min.x, lo.x), System.Math.Min(min.y, lo.y), System.Math.Min(min.z, lo.z)) : lo;
                max = any ? new Vector3(System.Math.Max(max.x, hi.x), System.Math.Max(max.y, hi.y), System.Math.Max(max.z, hi.z)) : hi;
                any = true;
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    // Scrolls back to where the content started.
    public void ResetPosition()
    {
        transform.localPosition = startPosition;
    }
}
