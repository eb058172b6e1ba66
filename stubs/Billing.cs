// Stand-in for the two billing plugins Store_Main buys through. They answer unpaid: the purchase
// event is not called and a Debug.Log line says so. Only a test's own LetSucceed() makes the next
// purchase succeed and call the event.
using System;
using UnityEngine;

public class InAppPurchaser
{
    internal static InAppPurchaser instance_;

    public static InAppPurchaser Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new InAppPurchaser();
            return instance_;
        }
    }

    Action<int> dg_PurchaseEvent;
    bool bSucceed;

    /// <summary>Test hook: the next BuyProductID is paid.</summary>
    public void LetSucceed()
    {
        bSucceed = true;
    }

    public void SetPurchaseEvent(Action<int> _event)
    {
        dg_PurchaseEvent = _event;
    }

    /// <summary>A paid purchase calls the event with 0: a product id has no index, and
    /// Store_Main.Purchase goes by its own PurchaseNum.</summary>
    public void BuyProductID(string _productId)
    {
        if (!bSucceed)
        {
            Debug.Log("InAppPurchaser.BuyProductID " + _productId + " -> not paid");
            return;
        }
        bSucceed = false;
        Debug.Log("InAppPurchaser.BuyProductID " + _productId + " -> paid");
        dg_PurchaseEvent?.Invoke(0);
    }
}

public class Iap_OneStore
{
    internal static Iap_OneStore instance_;

    public static Iap_OneStore Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new Iap_OneStore();
            return instance_;
        }
    }

    Action<int> dg_PurchaseEvent;
    bool bSucceed;
    int PaidNum = -1;

    /// <summary>Test hook: the next RequestPaymenet is paid.</summary>
    public void LetSucceed()
    {
        bSucceed = true;
    }

    public void RequestPaymenet(int _num)
    {
        if (!bSucceed)
        {
            Debug.Log("Iap_OneStore.RequestPaymenet " + _num + " -> not paid");
            return;
        }
        bSucceed = false;
        PaidNum = _num;
        Debug.Log("Iap_OneStore.RequestPaymenet " + _num + " -> paid");
        Answer();
    }

    /// <summary>Store_Main sets the event after the request, so a paid answer waits for it.</summary>
    public void SetPurchaseEvent(Action<int> _event)
    {
        dg_PurchaseEvent = _event;
        Answer();
    }

    public void RequestProductInfo()
    {
        Debug.Log("Iap_OneStore.RequestProductInfo -> no products");
    }

    void Answer()
    {
        if (PaidNum < 0 || dg_PurchaseEvent == null)
            return;
        int n = PaidNum;
        PaidNum = -1;
        dg_PurchaseEvent(n);
    }
}
