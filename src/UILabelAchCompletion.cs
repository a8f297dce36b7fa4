/*
 * Shows unlocked over total achievements, such as 3/10, on the sibling label, refreshed only when
 * the object is enabled.
 */
using UnityEngine;

public class UILabelAchCompletion : MonoBehaviour
{
    private UILabel label;

    private void Awake()
    {
        label = this.GetComponent<UILabel>();
    }

    private void OnEnable()
    {
        label.text = AchievementsMgr.Instance.GetUnlockedCount().ToString() + "/" + AchievementsMgr.Instance.GetTotalCount().ToString();
    }
}
