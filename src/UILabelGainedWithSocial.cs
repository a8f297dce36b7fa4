/*
 * Every frame, shows on this object's label the angels gained through the chosen social post type.
 * The share button is enabled only while the profile allows sharing. While disabled, the button
 * reads a localized wait line with the remaining time. Once sharing is allowed again, the text
 * captured in Awake is restored.
 */
using UnityEngine;

public class UILabelGainedWithSocial : MonoBehaviour
{
    [SerializeField]
    private SocialType socialType;

    UILabel label;

    [SerializeField]
    private UIButton button;

    UILabel buttonLabel;
    string origbuttonLabelStr;


    void Awake()
    {
        label = GetComponent<UILabel>();

        buttonLabel = button.GetComponentInChildren<UILabel>();
        // The original button text is captured once so it can replace the wait text once sharing
        // is allowed again.
        origbuttonLabelStr = buttonLabel.text;
    }

    void Update()
    {
        UpdateButton();
        UpdateLabel();

    }

    void UpdateButton()
    {

        button.isEnabled = MyProfile.Instance.CanShare(socialType);

        if (button.isEnabled)
        {
            buttonLabel.text = origbuttonLabelStr;
        }
        else
        {
            // Social types other than the two post types leave the button text as it was while the
            // button is disabled.
            switch (socialType)
            {
                case SocialType.FacebookPost:
                    // The newline puts the remaining time on a second line under the localized
                    // wait word.
                    buttonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("WAIT") + "\n" + MyProfile.Instance.GetWaitTimeFBStr();
                    break;
                case SocialType.TweetPost:
                    buttonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("WAIT") + "\n" + MyProfile.Instance.GetWaitTimeTWStr();
                    break;
                default:
                    break;
            }
        }
    }
    
    void UpdateLabel()
    {
        switch (socialType)
        {
            case SocialType.TweetPost:
                label.text = Utils.GetFormattedNumber(MyProfile.Instance.GetGainedWithTW(), Enums.CurrencyType.Angels, true, false);
                break;
            case SocialType.FacebookPost:
                label.text = Utils.GetFormattedNumber(MyProfile.Instance.GetGainedWithFB(), Enums.CurrencyType.Angels, true, false);
                break;
            default:
                break;
        }

    }
}
