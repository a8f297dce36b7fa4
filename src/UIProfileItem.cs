/*
 * Shows one profile statistic, chosen by type, in a label, reformatted every frame from MyProfile.
 * Cash and earnings are formatted as cash; angels owned or sacrificed are formatted as angels.
 * Types without a case leave the label unchanged.
 */
using UnityEngine;
using Enums;

public class UIProfileItem : MonoBehaviour
{
	public ProfileItemType type;
	
	public UILabel label;
	
	/// <summary>
	/// Polling every frame keeps the label current without any event wiring.
	/// </summary>
	void Update()
	{
		UpdateLabel();
	}
	
	void UpdateLabel()
	{
		switch(type)
		{
		case ProfileItemType.Cash:
			label.text = Utils.GetFormattedNumber(MyProfile.Instance.GetCurrency(CurrencyType.Cash), CurrencyType.Cash);
			break;
		case ProfileItemType.EarningsSession:
			label.text = Utils.GetFormattedNumber(MyProfile.Instance.GetSessionCash(), CurrencyType.Cash);
			break;
		case ProfileItemType.EarningsLifetime:
			label.text = Utils.GetFormattedNumber(MyProfile.Instance.GetLifetimeCash(), CurrencyType.Cash);
			break;
		case ProfileItemType.AngelsOwned:
			label.text = Utils.GetFormattedNumber(MyProfile.Instance.GetAngelsOwned(), CurrencyType.Angels);
			break;
		case ProfileItemType.AngelsSacrificed:
			label.text = Utils.GetFormattedNumber(MyProfile.Instance.GetAngelsSacrificed(), CurrencyType.Angels);
			break;
		default: break;
		}
		
	}
}
