/*
 * Shows the profile's gold as plain text, rewritten on the label every frame.
 */
using UnityEngine;

public class UILabelGold : MonoBehaviour
{
    private UILabel label;
    
    private void Awake()
    {
        label = this.GetComponent<UILabel>();
    }

    private void Update()
    {
        label.text = MyProfile.Instance.GetGold().ToString();
    }

}
