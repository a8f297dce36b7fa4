/*
 * Scales a number from input and shows it in the attached UILabel, updating the text only on
 * frames where the number changed.
 */
using UnityEngine;

public class TestDouble : MonoBehaviour
{
    private UILabel label;


	private double bigNumber = 1;

	/// <summary>
	/// Starts true so the first Update shows the initial value of 1.
	/// </summary>
	private bool needRefresh = true;

	// Use this for initialization
	void Awake () {
        this.label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {

        // GetKey is true every frame while held, so holding right arrow multiplies by 5 each frame
        // and left arrow is ignored meanwhile.
        if (Input.GetButtonDown("Fire1") || Input.GetKey(KeyCode.RightArrow))
        {
			this.needRefresh = true;
			this.bigNumber *= 5;
        }
		else if (Input.GetKey(KeyCode.LeftArrow))
		{
			this.needRefresh = true;
			this.bigNumber /= 5;
			// Floor of 1, e.g. 3 / 5 = 0.6 becomes 1.
			if (this.bigNumber < 1)
			{
				this.bigNumber = 1;
			}
		}
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			this.needRefresh = true;
			this.bigNumber *= 1.5;
		}
		if (this.needRefresh)
		{
			this.needRefresh = false;
			this.label.text = Utils.GetFormattedNumber(this.bigNumber, Enums.CurrencyType.Cash, true, false);
		}
	}
}
