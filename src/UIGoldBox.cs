/*
 * Represents one gold-bar store entry whose type is the index into Billing's amount, price and SKU
 * tables. The labels are filled in Awake, and a click starts the purchase and logs that SKU.
 */
using UnityEngine;

public class UIGoldBox : MonoBehaviour {
    public GoldItemType type;

    public UILabel descLabel;

    public UILabel priceLabel;



    /// <summary>
    /// The labels are set only here, so later price changes are not shown until the object wakes
    /// again.
    /// </summary>
    void Awake() {
        UpdateFields();
    }

    void UpdateFields() {
        descLabel.text = Billing.Instance.GetAmount((int)type) + " " + Const.GoldBarsStr;
        priceLabel.text = Billing.Instance.GetPriceStr((int)type);
    }

    public void OnClick() {
        Billing.Instance.BuyItem((int)this.type);

        Analytics.Log(AnalyticEvents.OnBuyGold, "sku:" + Billing.Instance.skus[(int)this.type]);
    }
}
