/*
 * Hides its object once the gold multiplier is no longer 1.
 */
using UnityEngine;

public class SpecialOffer : MonoBehaviour {

	void Update () {
		if(MyProfile.Instance.GoldProfitMultiplier!=1)
			gameObject.SetActive(false);
	}
}
