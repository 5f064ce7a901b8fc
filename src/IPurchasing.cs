/*
 * Purchase contract: purchased flag, buy event, setup, item purchase with callback, success hook.
 */
using System;

public interface IPurchasing
{
    bool AlreadyPurchase { get; set; }
    event Action<bool> OnBuyProductEvent;
    void Initial();
    void OnPurchaseItem(string itemID, Action<bool> callBack);
    void OnPurchaseSuccess();
}
