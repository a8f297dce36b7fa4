// Stand-in for NGUI (UI library): a grid that lays its active children in cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement;
    public int maxPerLine;
    public float cellWidth = 200;
    public float cellHeight = 200;

    public void Reposition()
    {
        int i = 0;
        // Children keep hierarchy order; NGUI's grid can also sort them and shift them by a pivot.
        for (int k = 0; k < transform.childCount; k++)
        {
            Transform child = transform.GetChild(k);
            if (!child.gameObject.activeSelf)
                continue;
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            int col = arrangement == Arrangement.Horizontal ? along : across;
            int row = arrangement == Arrangement.Horizontal ? across : along;
            child.localPosition = new Vector3(col * cellWidth, -row * cellHeight, child.localPosition.z);
            i++;
        }
    }
}
