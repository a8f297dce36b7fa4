/*
 * Switches a UIGrid between a landscape and a portrait layout when the object is enabled and on
 * each OnOrientationChange call. Awake saves the grid's configured cell size and arrangement so
 * that landscape can restore them. Portrait only changes the arrangement to vertical and keeps
 * whatever cell size is current.
 */
using UnityEngine;

public class OrientationGrid : MonoBehaviour
{

    UIGrid grid;
    float origCellWidth;
    float origCellHeight;
    UIGrid.Arrangement origArrangement;

    void Awake()
    {
        grid = GetComponent<UIGrid>();
        origCellWidth = grid.cellWidth;
        origCellHeight = grid.cellHeight;
        origArrangement = grid.arrangement;
    }


    void OnEnable()
    {
        OnOrientationChange();
    }

    public void OnOrientationChange()
    {
        // When no OrientationMgr instance exists, the grid is left exactly as it is.
        if (!OrientationMgr.Instance) return;

        switch (OrientationMgr.Instance.CurrentOrientation)
        {
            case MyOrientation.Landscape:

                grid.cellWidth = origCellWidth;
                grid.cellHeight = origCellHeight;
                grid.arrangement = origArrangement;

                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    // Children are placed in columns of five. For example, child 7 gets col 1 and
                    // row 2, so its position is (origCellWidth, -2 * origCellHeight, 0) before
                    // Reposition runs.
                    int col = i / 5;
                    int row = i % 5;

                    grid.transform.GetChild(i).localPosition = new Vector3(origCellWidth * col, - origCellHeight * row,0);
                }
                grid.Reposition();

                break;

            case MyOrientation.Portrait:


                grid.arrangement = UIGrid.Arrangement.Vertical;
                grid.Reposition();

                break;
        }
    }


}
