/*
 * Shows, every frame, one investor figure chosen by type: angels owned, bonus percent per angel,
 * or angels gained this session.
 */
using UnityEngine;

public class UIInvestorsItem : MonoBehaviour {
    public InvestorItemType type;

    public UILabel label;


    void Update() {
        UpdateLabel();
    }

    void UpdateLabel() {
        switch (type) {
            case InvestorItemType.TotalAngels:
                label.text = Utils.GetFormattedNumber(MyProfile.Instance.GetAngelsOwned(), Enums.CurrencyType.Angels, true, false); 
                break;
            case InvestorItemType.BonusPerAngels: 
                // + evaluates left to right, so a numeric increment is added to the truncated base
                // before "%" is appended.
                label.text = (int)Const.BonusPerAngels + MyProfile.Instance.GetAngelsBonusIncrement() + "%";
                break;
            case InvestorItemType.GainedWinRestart: 
                label.text = Utils.GetFormattedNumber(MyProfile.Instance.GetAngelsInSession(), Enums.CurrencyType.Angels, true, false);
                break;
            default:
                // An unknown type only logs an error and leaves the label text unchanged.
                Debug.LogError("GetProfileStr> undefined " + type.ToString());
                break;
        }
    }
}
