/*
 * Sets the label once in Awake from the chosen reward: the gold reward shows 55 above the
 * localized word, and the multiplier shows a localized term. Any other reward is logged as missing
 * and the label is left unchanged.
 */
using UnityEngine;
using I2.Loc;

public class UILabelSpecialOffer : MonoBehaviour
{
    UILabel label;

    [SerializeField]
    private SpecialOfferReward soReward;

    void Awake()
    {
        label = GetComponent<UILabel>();

        UpdateText();
    }

    void UpdateText()
    {
        switch (soReward)
        {
            case SpecialOfferReward.Gold_55:
                label.text = "55\n" + LocalizationManager.GetTermTranslation("GOLD");
                break;
            case SpecialOfferReward.Multiplier_x3:
                label.text = LocalizationManager.GetTermTranslation("GlobalMultiplier");
                break;
            default:
                Debug.LogError("missing implementation for " + soReward.ToString());
                break;
        }
    }

}
