/*
 * Holds inspector references to an achievement's name label, description label and sprite.
 */
using UnityEngine;

public class UIAchievement : MonoBehaviour {

    public UILabel nameLabel;
    public UILabel descLabel;
    public UISprite itemSprite;
}
