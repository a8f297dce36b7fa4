/*
 * Sells gold packs through SmartIAP. A pack index picks a SKU from skus, a purchase is started,
 * and OnBuySuccess maps the SKU back to its index to credit the matching amount. One instance
 * survives scene loads as Instance, and GoldItemType values serve as the indices, with
 * SpecialOffer at 6.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public enum GoldItemType : int
{
	Pack01 = 0,
	Pack02 = 1,
	Pack03 = 2,
	Pack04 = 3,
	Pack05 = 4,
	Pack06 = 5,
	SpecialOffer = 6
}

public class Billing : MonoBehaviour {

	/// <summary>
	/// Parallel arrays: skus[i] is sold for amounts[i] gold, and i matches GoldItemType.
	/// </summary>
	public string[] skus;
	public int[] amounts;
	
	public ObscuredString RemoveAdsSku = "com.zalvirex.magnate.removeads";
	public static Billing Instance = null;
	
	void Awake()
	{
		// A later copy destroys itself, so Instance stays the first one.
		if(Instance!=null)
		{
			DestroyImmediate(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	SmartIAPItem GetItemInfo(int skuId)
	{
		return SmartIAP.Instance().GetItemInfo(skus[skuId]);
	}
	
	public int GetAmount(int skuId)
	{
		return amounts[skuId];
	}
	
	public string GetPriceStr(int skuId)
	{
		SmartIAPItem itemInfo = Billing.Instance.GetItemInfo(skuId);
		if(itemInfo != null)
			return itemInfo.formattedPrice;
		// Without store data, the price falls back by index. For example, index 2 gives "$9.99",
		// and any index past Pack06 gives "$99.99".
		switch( (GoldItemType)skuId )
		{
		case GoldItemType.Pack01:
			return "$1.99";
		case GoldItemType.Pack02:
			return "$4.99";
		case GoldItemType.Pack03:
			return "$9.99";
		case GoldItemType.Pack04:
			return "$19.99";
		case GoldItemType.Pack05:
			return "$49.99";
		case GoldItemType.Pack06:
			return "$99.99";
		default:
			return "$99.99";
		}
	}
	
	public void BuySpecialOfferItem()
	{
		BuyItem(6);
		Analytics.Log( AnalyticEvents.OnBuyGold, "sku:"+Billing.Instance.skus[6] );
	}
	
	public void BuyItem(int itemId)
	{
		if(SmartIAP.Instance().GetItemInfo(skus[itemId]) != null)
			LogItemInfo(skus[itemId]);

        SmartIAP.Instance().Purchase(skus[itemId]);
	}

    private int GetSkuId(string sku)
    {
        for (int i = 0; i < skus.Length; ++i)
        {
            if (skus[i] == sku) return i;
        }
        Debug.LogError("could not find sku " + sku);
        return -1;
    }
	
	public void OnBuySuccess(string sku)
	{
		int skuId = GetSkuId(sku);
		// An unknown SKU gives -1, so nothing is credited.
		if(skuId < 0 || amounts == null || skuId >= amounts.Length)
			return;
		MyProfile.Instance.CreditGold(GetAmount(skuId));
		ScreensListener.Instance.CloseTopScreen();
		// The upgrade runs only while the multiplier is still 1, so buying the special offer again
		// skips it.
		if( MyProfile.Instance.GoldProfitMultiplier==1 && skuId==((int)GoldItemType.SpecialOffer) )
			MyProfile.Instance.OnBuyGoldMultiplierx3_SUCCESS();
		
		Analytics.Log( AnalyticEvents.OnBuyGoldSuccess, "sku:"+sku );
		GooglePlayManager.Instance.BuyGoldAchievment();
	}
		
	public void LogItemInfo(string sku)
	{
	}
}
