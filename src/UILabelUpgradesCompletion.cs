/*
 * Shows unlocked upgrades over the total, such as 4/12, on the sibling label, rewritten every
 * frame.
 */
using UnityEngine;

public class UILabelUpgradesCompletion : MonoBehaviour
{
    private UILabel label;

    private void Awake()
    {
        label = this.GetComponent<UILabel>();
    }

    private void Update()
    {
        label.text = UpgradesMgr.Instance.GetUnlockedCount().ToString() + "/" + UpgradesMgr.Instance.GetTotalCount().ToString();
    }
}
