/*
 * Holds the popup's label, sprite and rotate tween references; it has no behaviour of its own.
 */
using UnityEngine;

public class UIAchievementPopup : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel descLabel;
    public UISprite itemSprite;

    public TweenRotation rotateIn;
    public TweenRotation rotateOut;
}
