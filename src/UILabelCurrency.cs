/*
 * Eases the cash label toward the profile's cash value: each frame, Refresh moves currentValue
 * part of the way toward the real value, and UpdateLabel stores and formats it.
 */
using UnityEngine;

public class UILabelCurrency : MonoBehaviour
{
    private UILabel label;
    double currentValue = -1;

    [SerializeField] private float timeToUpdate = 3;

    private void Awake()
    {
        label = this.GetComponent<UILabel>();
    }

    private void Start()
    {
        currentValue = MyProfile.Instance.GetCurrency(Enums.CurrencyType.Cash);
        UpdateLabel(currentValue);
    }

    private void Update()
    {
        Refresh();
    }

  
    private void Refresh()
    {
        double newValue = MyProfile.Instance.GetCurrency(Enums.CurrencyType.Cash);
        if (currentValue != newValue)
        {
            double diff = newValue - currentValue;
            // The step is the remaining gap divided by timeToUpdate, and it is recomputed every
            // frame; with 3, a gap of 300 gives a step of 100, then the next frame gives 66.67.
            double persec = diff / timeToUpdate;

            // Steps smaller than one unit are raised to plus or minus one, so the shown value
            // keeps moving and reaches the target.
            if (Mathf.Abs((float)persec) < 1)
            {
                if (diff > 0)
                {
                    persec = 1;
                }
                else
                {
                    persec = -1;
                }                
            }

            double modifiedValue = currentValue + persec;

            // When the gap is smaller than the step, the target is shown directly instead of
            // overshooting it.
            if (Mathf.Abs((float)diff) < Mathf.Abs((float)persec))
            {
                modifiedValue = newValue;
            }

            UpdateLabel(modifiedValue);                    
        }
    }

    private void UpdateLabel(double newValue)
    {
        currentValue = newValue;
        label.text = Utils.GetFormattedNumber(currentValue, Enums.CurrencyType.Cash, false, false);
    }


}
