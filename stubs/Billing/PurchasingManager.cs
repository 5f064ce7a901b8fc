/*
 * Stand-in for the store plug-in behind IPurchasing. There is no store here, so every purchase is
 * answered unpaid: OnPurchaseItem prints the item and reports false to the event and the callback.
 */
using System;
using UnityEngine;

public class PurchasingManager : MonoBehaviour, IPurchasing
{
    public event Action<bool> OnBuyProductEvent;

    public bool AlreadyPurchase { get; set; }

    public void Initial()
    {
        Debug.Log("[Purchasing] stand-in store: no store is connected, purchases are answered unpaid");
    }

    public void OnPurchaseItem(string itemID, Action<bool> callBack)
    {
        Debug.Log("[Purchasing] purchase of " + itemID + " asked for: not paid");
        if (OnBuyProductEvent != null)
        {
            OnBuyProductEvent(false);
        }
        if (callBack != null)
        {
            callBack(false);
        }
    }

    public void OnPurchaseSuccess()
    {
        Debug.Log("[Purchasing] no purchase to confirm: the stand-in store takes no payments");
    }
}
