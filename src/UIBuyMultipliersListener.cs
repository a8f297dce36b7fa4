/*
 * Button handler that cycles MyProfile's buy multiplier and shows the current value in a label.
 * Awake fills the label before setting Instance, so MyProfile must already exist at that point.
 */
using UnityEngine;

public class UIBuyMultipliersListener : MonoBehaviour
{
    public static UIBuyMultipliersListener Instance;

    [SerializeField]
    UILabel multLabel;

    void Awake()
    {
        UpdateMultLabel();
        Instance = this;
    }

    public void OnButtonClick()
    {
        MyProfile.Instance.OnChangeBuyMultiplier();

        UpdateMultLabel();
    }

    public void UpdateMultLabel()
    {
        multLabel.text = MyProfile.Instance.GetBuyMultiplier().ToString();
    }
}
