/*
 * A confirm popup whose text and action both depend on its type field. On enable, it builds
 * descLabel from localized terms, often with a gold-bar cost and a formatted amount from the
 * profile. OnClickYes performs the matching action. Gold purchases share one sequence: compare
 * gold with a Const cost, debit it, apply the effect, close the popup or the top screen, log
 * analytics and report achievements. When gold is short, the NotEnoughGold popup opens instead.
 * Purely informational types just close.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Vectrosity;
using I2.Loc;
using Enums;

public class UIPopup : MonoBehaviour
{
	/// <summary>
	/// Set per popup instance; selects both the case in UpdateDescLabel and the action in
	/// OnClickYes.
	/// </summary>
	public PopupType type;
	
	public UILabel descLabel;
	
	public void OnClickYes()
	{
		switch(type)
		{
		
		case PopupType.RestartSession:
			ScreensListener.Instance.OnClosePopup();
			MyProfile.Instance.RestartSession(false);
			break;
		case PopupType.AngelClaim:  
			// Gold is compared before it is debited, so DebitGold is reached only when the balance
			// covers the cost.
			if (MyProfile.Instance.GetGold() >= Const.CostAngelClaim) 
			{
				MyProfile.Instance.DebitGold(Const.CostAngelClaim);
				MyProfile.Instance.SkipResetAndGetAngels();
				// Concatenating the enum yields its name, e.g. "type:AngelClaim".
				Analytics.Log(AnalyticEvents.OnBuyWithGold, "type:" + type);
				ScreensListener.Instance.OnClosePopup();
				GooglePlayManager.Instance.ClaimGodfatherFavourAchievement();
				GooglePlayManager.Instance.GetUpgradeAchievements(UpgradeListType.Gold);
			}
			else
				ScreensListener.Instance.OnOpenPopup(PopupType.NotEnoughGold);
			break;
		case PopupType.PermanentlyAddsx2AdBonus:			
			if (MyProfile.Instance.GetGold() >= Const.CostPermanentlyAddsx2AdBonus) {
				// When the multiplier is already 4, no gold is taken and the popup stays open with
				// the NoEarn text; pressing yes again gives the same result.
				if(MyProfile.Instance.GetAdBonusMultiplier() == 4)
					descLabel.text = LocalizationManager.GetTermTranslation("Popup/NoEarn");
				else
				{
					MyProfile.Instance.DebitGold(Const.CostPermanentlyAddsx2AdBonus);
					// The multiplier is set to 4 outright rather than multiplied, and the check
					// above stops a second purchase.
					MyProfile.Instance.SetAdBonusMultiplier(4);	
					Analytics.Log(AnalyticEvents.OnBuyWithGold, "type:" + type);
					ScreensListener.Instance.OnClosePopup();
				}
			}
			else
				ScreensListener.Instance.OnOpenPopup(PopupType.NotEnoughGold);
			break;
		case PopupType.TimeWarpx1:  
			if (MyProfile.Instance.GetGold() >= Const.CostTimeWarpx1) 
			{
				MyProfile.Instance.DebitGold(Const.CostTimeWarpx1);
				// The cache is recalculated for this warp type before it is read, so the credited
				// amount comes from this recalculation.
				MyProfile.Instance.RecalculateAcumulatedProfitsCache(true, TimeWarpType.TimeWarpx1);
				// Only a positive total is credited and the timers reset; with zero, the gold has
				// still been debited.
				if (MyProfile.Instance.GetAcumulatedProfitsCache() > 0) {
					MyProfile.Instance.CreditBalanceAndResetTimers(MyProfile.Instance.GetAcumulatedProfitsCache());						
				}
				// The time warps close the top screen rather than only the popup.
				ScreensListener.Instance.CloseTopScreen();
				Analytics.Log(AnalyticEvents.OnBuyWithGold, "type:" + type);
				GooglePlayManager.Instance.GetUpgradeAchievements(UpgradeListType.Gold);
			}
			else
				ScreensListener.Instance.OnOpenPopup(PopupType.NotEnoughGold);
			break;				
		case PopupType.TimeWarpx7:  
			if (MyProfile.Instance.GetGold() >= Const.CostTimeWarpx7) 
			{
				MyProfile.Instance.DebitGold(Const.CostTimeWarpx7);
				// Same sequence as TimeWarpx1, using the x7 cost and warp type.
				MyProfile.Instance.RecalculateAcumulatedProfitsCache(true, TimeWarpType.TimeWarpx7);
				if (MyProfile.Instance.GetAcumulatedProfitsCache() > 0) {
					MyProfile.Instance.CreditBalanceAndResetTimers(MyProfile.Instance.GetAcumulatedProfitsCache());						
				}
				ScreensListener.Instance.CloseTopScreen();
				Analytics.Log(AnalyticEvents.OnBuyWithGold, "type:" + type);
				GooglePlayManager.Instance.GetUpgradeAchievements(UpgradeListType.Gold);
			}
			else
				ScreensListener.Instance.OnOpenPopup(PopupType.NotEnoughGold);
			break;
		case PopupType.TimeWarpx14:
			if (MyProfile.Instance.GetGold() >= Const.CostTimeWarpx14) 
			{
				MyProfile.Instance.DebitGold(Const.CostTimeWarpx14);
				// Same sequence again with the x14 cost and warp type, plus one extra achievement
				// below.
				MyProfile.Instance.RecalculateAcumulatedProfitsCache(true, TimeWarpType.TimeWarpx14);
				if (MyProfile.Instance.GetAcumulatedProfitsCache() > 0) {
					MyProfile.Instance.CreditBalanceAndResetTimers(MyProfile.Instance.GetAcumulatedProfitsCache());						
				}
				ScreensListener.Instance.CloseTopScreen();
				Analytics.Log(AnalyticEvents.OnBuyWithGold, "type:" + type);
				GooglePlayManager.Instance.Buy14DaysAheadAchievement();
				GooglePlayManager.Instance.GetUpgradeAchievements(UpgradeListType.Gold);
			}
			else
				ScreensListener.Instance.OnOpenPopup(PopupType.NotEnoughGold);	
			break;
		case PopupType.x3Multiplier:			
			if (MyProfile.Instance.GetGold() >= Const.Costx3Multiplier) {
				MyProfile.Instance.DebitGold(Const.Costx3Multiplier);
				// After the debit, the x3 purchase goes to the profile; x12 below follows the same
				// pattern with its own achievement.
				MyProfile.Instance.OnBuyGoldMultiplierx3();
				ScreensListener.Instance.CloseTopScreen();		
				Analytics.Log(AnalyticEvents.OnBuyWithGold, "type:" + type);
				GooglePlayManager.Instance.GetUpgradeAchievements(UpgradeListType.Gold);
			}
			else
				ScreensListener.Instance.OnOpenPopup(PopupType.NotEnoughGold);
			break;
		case PopupType.x12Multiplier:
			if (MyProfile.Instance.GetGold() >= Const.Costx12Multiplier) {
				MyProfile.Instance.DebitGold(Const.Costx12Multiplier);
				MyProfile.Instance.OnBuyGoldMultiplierx12();
				ScreensListener.Instance.CloseTopScreen();		
				Analytics.Log(AnalyticEvents.OnBuyWithGold, "type:" + type);
				GooglePlayManager.Instance.BuyX12MultiplierAchievement();
				GooglePlayManager.Instance.GetUpgradeAchievements(UpgradeListType.Gold);
			}
			else
				ScreensListener.Instance.OnOpenPopup(PopupType.NotEnoughGold);
			break;				
		case PopupType.GoldLimo:
			if (MyProfile.Instance.GetGold() >= Const.CostGoldLimo) {
				MyProfile.Instance.DebitGold(Const.CostGoldLimo);
				// Unlike the other gold purchases, no achievement call follows this one.
				MyProfile.Instance.OnBuyLimo();
				ScreensListener.Instance.CloseTopScreen();		
				Analytics.Log(AnalyticEvents.OnBuyWithGold, "type:" + type);
			}
			else
				ScreensListener.Instance.OnOpenPopup(PopupType.NotEnoughGold);
			break;
		case PopupType.NotEnoughGold:	
			// Closes the upgrades screen and this popup, then opens the gold screen.
			ScreensListener.Instance.OnCloseUpgrades();
			ScreensListener.Instance.OnClosePopup();	
			ScreensListener.Instance.OnOpenGold();	
			break;	
		case PopupType.AngelsSpendWarning:
			// With neither item stored, the method returns before closing, so the popup stays
			// open.
			if (Const.uiManagerItem == null && Const.uiUpgradeItem == null) {
				return;
			}
			
			// Unity's bool conversion is false for null or destroyed objects. The manager item is
			// checked first; UIManagerItem.OnHire clears the upgrade slot when it stores itself.
			if (Const.uiManagerItem) {
				Const.uiManagerItem.OnBuy();
			} else if (Const.uiUpgradeItem) {
				Const.uiUpgradeItem.OnBuy();
			}
			ScreensListener.Instance.OnClosePopup();
			break;
		case PopupType.Rate:
			MyProfile.Instance.RateApp();
			ScreensListener.Instance.OnClosePopup();
			break;
		case PopupType.FBPostImage:
			MyProfile.Instance.ShareFacebook();
			ScreensListener.Instance.OnClosePopup();
			break;
		case PopupType.TWPostImage:
			MyProfile.Instance.ShareTwitter();
			ScreensListener.Instance.OnClosePopup();
			break;			
		case PopupType.QuitConfirmation:
			Application.Quit();
			break;
		// These types only inform, so yes just closes them.
		case PopupType.None:
		case PopupType.RestartSession_NoGodfathers:
		case PopupType.NoEarn:
		case PopupType.OfferWallReward:
		case PopupType.NoAds:
		case PopupType.NoOfferwall:
		case PopupType.Error:
			ScreensListener.Instance.OnClosePopup();
			break;
		default:
			// Any type not listed above is logged and leaves the popup open.
			Debug.LogError("WTF!");
			break;
		}
	}
					
	
	void OnEnable()
	{
		// The text is rebuilt on every enable, so the amounts reflect the profile at the moment
		// the popup opens.
		UpdateDescLabel();
	}
	
	void UpdateDescLabel()
	{
		
		switch(type)
		{
		
		case PopupType.RestartSession_NoGodfathers:
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/RestartSession_NoGodfathers");
			break;
		case PopupType.RestartSession:
			// The angels pending in this session are appended, followed by "?".
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/RestartSession") + " " + Utils.GetFormattedNumber(MyProfile.Instance.GetAngelsInSession(), CurrencyType.Angels) + "?";
			break;
		case PopupType.AngelClaim: 
			// The sentence is assembled from separate terms plus the cost and GoldBarsStr, so the
			// word order is fixed here rather than by each translation.
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/ReadyToSpend") +  " " + Const.CostAngelClaim + " " + 
				Const.GoldBarsStr + " " + LocalizationManager.GetTermTranslation("Popup/AndCollect") + " " + Utils.GetFormattedNumber(MyProfile.Instance.GetAngelsInSession(), CurrencyType.Angels) + "?";
			break;
		case PopupType.PermanentlyAddsx2AdBonus: 
			descLabel.text = LocalizationManager.GetTermTranslation("StoreItem/PermanentlyAddsx2AdBonus");
			break;
		case PopupType.TimeWarpx1: 
			// This preview comes from GetTimeWarpx1Profits; the purchase later credits the
			// recalculated cache instead.
			double timeWarpx1Profits = MyProfile.Instance.GetTimeWarpx1Profits();
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/ReadyToSpend") + " " + Const.CostTimeWarpx1 + " " + 
				Const.GoldBarsStr + " " + LocalizationManager.GetTermTranslation("Popup/AndCollect") + " " + 
				Utils.GetFormattedNumber(timeWarpx1Profits, CurrencyType.Cash) + "?";
			break;
		case PopupType.TimeWarpx7: 
			double timeWarpx7Profits = MyProfile.Instance.GetTimeWarpx7Profits();				
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/ReadyToSpend") +  " " + Const.CostTimeWarpx7 + " " + 
				Const.GoldBarsStr + " " + LocalizationManager.GetTermTranslation("Popup/AndCollect") +  " " + 
				Utils.GetFormattedNumber(timeWarpx7Profits, CurrencyType.Cash) + "?";
			break;
		case PopupType.TimeWarpx14: 
			double timeWarpx14Profits = MyProfile.Instance.GetTimeWarpx14Profits();
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/ReadyToSpend") + " " + 
				Const.CostTimeWarpx14 + " " + Const.GoldBarsStr + " " + LocalizationManager.GetTermTranslation("Popup/AndCollect") + " " + 
				Utils.GetFormattedNumber(timeWarpx14Profits, CurrencyType.Cash) + "?";
			break;
		case PopupType.x3Multiplier: 
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/ReadyToSpend") +  " " +
				Const.Costx3Multiplier + " " + Const.GoldBarsStr + " " + LocalizationManager.GetTermTranslation("Popup/AndBuyx3Multiplier");
			break;
		case PopupType.x12Multiplier: 
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/ReadyToSpend") +  " " +
				Const.Costx12Multiplier + " " + Const.GoldBarsStr + " " + LocalizationManager.GetTermTranslation("Popup/AndBuyx12Multiplier");
			break;
		case PopupType.GoldLimo: 
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/ReadyToSpend") + " " +
				Const.CostGoldLimo + " " + Const.GoldBarsStr + " " + LocalizationManager.GetTermTranslation("Popup/GoldLimo");
			break;
		case PopupType.NotEnoughGold: 
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/NotEnoughGold");
			break;
		case PopupType.NoEarn: 
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/NoEarn");
			break;
		case PopupType.AngelsSpendWarning:
			// Const.AngelsToSpend is never set in this class; the text shows whatever value was
			// stored before the popup opened.
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/AngelsSpendWarning") + " " + Utils.GetFormattedNumber(Const.AngelsToSpend, CurrencyType.Angels) + "?";
			break;
		case PopupType.Rate: 
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/Rate");
			break;
		case PopupType.FBPostImage: 
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/FBPostImage") + " "
				+ Utils.GetFormattedNumber(MyProfile.Instance.GetGainedWithFB(), CurrencyType.Angels) + "!";
			break;
		case PopupType.TWPostImage: 
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/TWPostImage") + " "
				+ Utils.GetFormattedNumber(MyProfile.Instance.GetGainedWithTW(), CurrencyType.Angels) + "!";
			break;
		case PopupType.OfferWallReward: 
			// The final piece is looked up as a term, using the string "FREE Gold Bars" as its
			// key.
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/OfferWallReward") + " " + SupersonicMgr.OfferWallReward + " " + LocalizationManager.GetTermTranslation("FREE Gold Bars");
			break;
		case PopupType.NoAds:
		case PopupType.NoOfferwall:
			descLabel.text = LocalizationManager.GetTermTranslation("CheckConnection");
			break;
		case PopupType.Error:
			// The error detail from ScreensListener.errorStr follows the localized text after two
			// line breaks.
			descLabel.text = LocalizationManager.GetTermTranslation("Popup/Error") + "\n\n" + ScreensListener.errorStr;
			break;
		default: 
			// Types without a case here, such as QuitConfirmation and None, get this literal text.
			descLabel.text = "undefined";
			break;
		}
	}
}
