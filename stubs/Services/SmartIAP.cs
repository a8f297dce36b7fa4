// Stand-in for the SmartIAP billing plugin: there is no store, so purchases go unpaid unless a test pays one.
using System.Collections.Generic;
using UnityEngine;

public class SmartIAPItem
{
    public string formattedPrice;
}

public class SmartIAP
{
    private static SmartIAP instance;
    private readonly HashSet<string> owned = new HashSet<string>();
    private readonly HashSet<string> payNext = new HashSet<string>();

    public static SmartIAP Instance()
    {
        return instance ?? (instance = new SmartIAP());
    }

    public SmartIAPItem GetItemInfo(string sku)
    {
        return null;
    }

    // Tests only: the next purchase of sku is paid.
    public void TestPayNextPurchase(string sku)
    {
        payNext.Add(sku);
    }

    public void Purchase(string sku)
    {
        if (!payNext.Remove(sku))
        {
            Debug.Log("SmartIAP: purchase of " + sku + " not paid (no store)");
            return;
        }
        Debug.Log("SmartIAP: purchase of " + sku + " paid");
        owned.Add(sku);
        Engine.Later(() => Billing.Instance.OnBuySuccess(sku));
    }

    public bool IsOwned(string sku)
    {
        return owned.Contains(sku);
    }
}
