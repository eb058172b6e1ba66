/*
 * Drives the store panel. Open or OpenGacha shows it and refreshes the balance labels, and
 * btn_Close hides it again, but not while the loading panel is up. A buy button stores its index
 * in PurchaseNum, shows the loading panel and starts a purchase. The Purchase callback then
 * reports an analytics transaction, refreshes the labels and hides the loading panel, and it
 * ignores calls while PurchaseNum is -1. Each frame, two stored timer bases plus Manager's added
 * video time are compared with Info.AD_VideoTime_Reset to enable the free-money and rewarded-ad
 * buttons. Their handlers zero the timer and pay out through Manager.
 */
using UnityEngine;
using UnityEngine.Analytics.Experimental;

public class Store_Main : MonoBehaviour
{
    public GameObject[] go_BuyList;

    // Scene
    public UILabel Label_Money;
    public UILabel Label_Cash;
    public UISprite[] img_Line;
    public GameObject go_EffectCamera;
    public GameObject go_Restore;
    /// <summary>
    /// Set by Open and cleared by OpenGacha. It decides whether btn_Close calls NoPlayChr_Hide(-1)
    /// again.
    /// </summary>
    bool bCloseChrShow;

    public GameObject go_Loading;

    ObjectShake sc_Shake_Label_Cash = new ObjectShake();


    /// <summary>
    /// A value of -1 means no purchase is pending. Open resets it, so a callback arriving
    /// afterwards is ignored by Purchase.
    /// </summary>
    private int PurchaseNum = -1;


    //free time
    public GameObject go_btn_BuyDuble;
    public GameObject go_FreeAlarm;
    public UILabel Label_FreeTime;
    public UILabel Label_AdTime;
    public GameObject go_img_AdTime;
    /// <summary>
    /// Timer bases loaded by ui_btn_ResetState_Init. run_AdTime_Update adds
    /// Manager.GetAddVideoTime() to them every frame.
    /// </summary>
    int Time_FreeMoney = 0;
    int Time_StoreAd = 0;
    /// <summary>
    /// Set by run_AdTime_Update each frame. These flags gate btn_FreeMoney and btn_StoreAd.
    /// </summary>
    bool bFreeMoney;
    bool bStoreAd;

    private void Update()
    {
        sc_Shake_Label_Cash.run_CameraShake();
        run_AdTime_Update();
    }

    public void btn_Close()
    {
        // Closing is refused while go_Loading is visible. Only Purchase hides it.
        if (go_Loading.activeSelf)
            return;

        Sound.Instance.Play(Sound.SOUNDMENU.Btn_Samll);

        if (bCloseChrShow)
            Manager.Instance.sc_ChrList.NoPlayChr_Hide(-1);

        


        Manager.Instance.SaveAddVideTime();


        // Turns back on the effect camera that Open and OpenGacha switched off.
        go_EffectCamera.SetActive(true);
        gameObject.SetActive(false);
    }

    public void Open(int _impactNum)
    {

        go_Restore.SetActive(false);
        go_btn_BuyDuble.SetActive(true);

        PurchaseNum = -1;
        Sound.Instance.Play(Sound.SOUNDMENU.Btn_Samll);

        Manager.Instance.sc_ChrList.NoPlayChr_Hide(-1);//빈출력
        bCloseChrShow = true;

        gameObject.SetActive(true);

        OnBtnList_Update();

        CashAndMoney_Update();

        go_EffectCamera.SetActive(false);

        // Reloads both timer bases. OpenGacha does not call this, so after it the timers keep
        // whatever was loaded last.
        ui_btn_ResetState_Init();
    }

    public void OpenGacha()
    {
        Sound.Instance.Play(Sound.SOUNDMENU.Btn_Samll);
        bCloseChrShow = false;

        gameObject.SetActive(true);

        OnBtnList_Update();

        LineImpact(1);

        CashAndMoney_Update();

        go_EffectCamera.SetActive(false);


    }

    void LineImpact(int _n)
    {

        // Line _n is drawn white and every other line dark grey. An out-of-range _n leaves all
        // lines grey.
        for (int i = 0; i < img_Line.Length; i++)
            if (_n == i)
                img_Line[i].color = Color.white;
            else
                img_Line[i].color = new Color(0.192f, 0.192f, 0.192f);
    }

    void OnBtnList_Update()
    {
        bool isHell = Manager.Instance.GetAllStageLv();



        // Entry 0 is hidden once Manager's GetAllStageLv returns true, which is the flag
        // btn_BuyHell sets.
        if (isHell)
            go_BuyList[0].gameObject.SetActive(false);
        else
            go_BuyList[0].gameObject.SetActive(true);


    }

    public void btn_Buy(GameObject _go)
    {
        // The product index is the part after '@' in the button's name, so a name ending in "@3"
        // gives 3. int.Parse throws on a non-numeric part, and the index lookup throws when the
        // name has no '@'.
        int _num = int.Parse(_go.name.Split('@')[1]);
        PurchaseNum = _num;
        
        // No loading panel in this mode, since nothing here would hide it.
        if (Manager.Instance.bGoogleIndie)
            return;

        // Shown before the purchase starts. Purchase hides it, and btn_Close refuses to run while
        // it is visible.
        go_Loading.SetActive(true);

        //여러 스토어일경우 초기화(가격요청문제때문)

        switch (PlatformManager.Instance.InappType)
        {
            case PlatformManager.INAPPTYPE.Goggle_Ios:
                // The callback is registered before BuyProductID below, so the result is delivered
                // to Purchase.
                InAppPurchaser.Instance.SetPurchaseEvent(Purchase);
                break;
            case PlatformManager.INAPPTYPE.OnStore:
                // This store type also gets a payment request for the same index before its
                // callback is set.
                Iap_OneStore.Instance.RequestPaymenet(PurchaseNum);
                Iap_OneStore.Instance.SetPurchaseEvent(Purchase);
                break;

        }


        // For every store type, indices 0–4 go through InAppPurchaser, and any other index starts
        // no purchase.
        switch (PurchaseNum)
        {
            case 0:
                InAppPurchaser.Instance.BuyProductID("velvetec.deadrain.money_0");
                break;
            case 1:
                InAppPurchaser.Instance.BuyProductID("velvetec.deadrain.money_1");
                break;
            case 2:
                InAppPurchaser.Instance.BuyProductID("velvetec.deadrain.cash_0");
                break;
            case 3:
                InAppPurchaser.Instance.BuyProductID("velvetec.deadrain.cash_1");
                break;
            case 4:
                InAppPurchaser.Instance.BuyProductID("velvetec.deadrain.unlock_0");
                break;
        }
    }

    public void btn_RestorePurchase()
    {
        // Only closes the panel, including btn_Close's loading check and save.
        btn_Close();
    }

    public void btn_BuyHell()
    {
        // Needs at least 160 cash; with 150 the cash label shakes instead. On success, SetBaseInfo
        // is passed -160 for cash and 1 for AllStageLv, the data is saved, and the panel closes.
        if (160 <= Manager.Instance.GetBaseInfo(EnumList.BASEINFOTYPE.CashCount))
        {
            Manager.Instance.SetBaseInfo(EnumList.BASEINFOTYPE.CashCount, -160,true);
            Manager.Instance.SetBaseInfo(EnumList.BASEINFOTYPE.AllStageLv, 1,false);
            Manager.Instance.Save_BaseInfo();
            btn_RestorePurchase();
        }
        else
            sc_Shake_Label_Cash.OnCameraShake_UI(EnumList.CAMERASHAKE.strong, true, Label_Cash.transform);
    }

    public void Purchase(int _num)
    {
        
        // Ignores callbacks when no buy is pending. The _num argument is not read; the stored
        // PurchaseNum picks the analytics entry.
        if (PurchaseNum == -1)
            return;

        // Tagged TEST instead of MOBILE when the platform login is absent.
        string test="MOBILE";
        if (!PlatformManager.Instance.GetLogin())
            test = "TEST";


        switch (PurchaseNum)
        {
            case 0:
                AnalyticsEvent.IAPTransaction("Inapp", 5000f, "money_0", test, Manager.Instance.GetMaxStageNum().ToString());
                break;
            case 1:
                AnalyticsEvent.IAPTransaction("Inapp", 10000f, "money_1", test, Manager.Instance.GetMaxStageNum().ToString());
                break;
            case 2:
                AnalyticsEvent.IAPTransaction("Inapp", 5000f, "cash_0", test, Manager.Instance.GetMaxStageNum().ToString());
                break;
            case 3:
                AnalyticsEvent.IAPTransaction("Inapp", 10000f, "cash_1", test, Manager.Instance.GetMaxStageNum().ToString());
                break;
            case 4:
                AnalyticsEvent.IAPTransaction("Inapp", 2000f, "unlock_0", test, Manager.Instance.GetMaxStageNum().ToString());
                // Index 4 also refreshes the list, so entry 0 hides if GetAllStageLv now returns
                // true.
                OnBtnList_Update();
                break;
        }


        // Balances are read back from Manager; this method does not change them.
        CashAndMoney_Update();

        go_Loading.SetActive(false);


    }

    void CashAndMoney_Update()
    {
        // The "#,##0" format groups thousands, so 1234567 shows as 1,234,567.
        Label_Cash.text = Manager.Instance.GetBaseInfo(EnumList.BASEINFOTYPE.CashCount).ToString("#,##0");
        Label_Money.text = Manager.Instance.GetBaseInfo(EnumList.BASEINFOTYPE.Money_0).ToString("#,##0");
    }

    public void btn_TestRequestCheckPurchasability()
    {

        Iap_OneStore.Instance.RequestProductInfo();

    }



    void ui_btn_ResetState_Init()
    {


       // Saves the added video time before the two base times are read from csKey.
       Manager.Instance.SaveAddVideTime();
        
        Time_FreeMoney = csKey.GetVideoTime(csKey.VIDETIMELIST.FreeMoney);
        Time_StoreAd = csKey.GetVideoTime(csKey.VIDETIMELIST.StoreAd);


        
    }

    string GetVideoTime(csKey.VIDETIMELIST _type)
    {
        int m = 0;
        int s = 0;


        // Base plus added seconds are split into whole minutes and the remainder, and the label
        // counts down. With base 0 and 75 added seconds, m = 1 and s = 15, so it shows
        // (AD_VideoTimeMinute_Reset - 2) : 44.
        if (_type == csKey.VIDETIMELIST.FreeMoney)
        {
            m = (Time_FreeMoney + (int)Manager.Instance.GetAddVideoTime()) / 60;
            s = (Time_FreeMoney + (int)Manager.Instance.GetAddVideoTime() - m * 60) ;
        }
        else if (_type == csKey.VIDETIMELIST.StoreAd)
        {
            m = (Time_StoreAd + (int)Manager.Instance.GetAddVideoTime()) / 60;
            s = (Time_StoreAd + (int)Manager.Instance.GetAddVideoTime() - m * 60) ;
        }


        // Seconds below 10 get a leading zero, so 59 - 52 shows as 07.
        string strsecond = (59 - s) < 10 ? "0" + (59 - s) : (59 - s).ToString();

        return (Info.AD_VideoTimeMinute_Reset - 1 - m).ToString() + " : " + strsecond;
    }

    void run_AdTime_Update()
    {
        // Once base plus added time exceeds Info.AD_VideoTime_Reset, the reward is ready: the
        // countdown is blanked, the alarm is shown and bFreeMoney is set. Otherwise the countdown
        // is shown and the flag is cleared.
        if (Manager.Instance.GetAddVideoTime() + Time_FreeMoney > Info.AD_VideoTime_Reset)
        {
            

            Label_FreeTime.text = string.Empty;
            go_FreeAlarm.SetActive(true);
            bFreeMoney = true;
        }
        else
        {
            bFreeMoney = false;
            Label_FreeTime.text = GetVideoTime(csKey.VIDETIMELIST.FreeMoney);
            go_FreeAlarm.SetActive(false);
        }

        // The same check for the rewarded ad, toggling go_img_AdTime and bStoreAd.
        if (Manager.Instance.GetAddVideoTime() + Time_StoreAd > Info.AD_VideoTime_Reset)
        {
            bStoreAd = true;
            go_img_AdTime.SetActive(true);
            Label_AdTime.text = string.Empty;
        }
        else
        {
            bStoreAd = false;

            Label_AdTime.text = GetVideoTime(csKey.VIDETIMELIST.StoreAd);

            go_img_AdTime.SetActive(false);
        }
    }

    public void btn_FreeMoney()
    {
        if (!bFreeMoney)
            return;

        // Cleared first, so a repeat tap before the next Update finds it false.
        bFreeMoney = false;

        Manager.Instance.SaveAddVideTime();
        // The timer is zeroed, and then Open(-1) reloads the bases, which restarts the countdown.
        csKey.ZeroVideoTime(csKey.VIDETIMELIST.FreeMoney);

        Manager.Instance.SetBaseInfo(EnumList.BASEINFOTYPE.Money_0, 2000,true);
        Manager.Instance.Save_BaseInfo();
        Open(-1);
    }
    public void btn_StoreAd()
    {
        if (!bStoreAd)
            return;

        // The reward callback is registered before the ad is shown. The timer is zeroed right
        // away, whether or not the ad completes.
        AdsHelper.Instance.SetRewardEvent(StoreAd_Complete);
        AdsHelper.Instance.ShowRewardedAd(0);
        Manager.Instance.SaveAddVideTime();
        csKey.ZeroVideoTime(csKey.VIDETIMELIST.StoreAd);
        bStoreAd = false;
    }

    void StoreAd_Complete(int _state)
    {
        // Only state 1 pays 4000 money and 20 cash. Any state reopens the store, which reloads the
        // timer bases.
        if (_state == 1)
        {
        Manager.Instance.SetBaseInfo(EnumList.BASEINFOTYPE.Money_0, 4000,true);
        Manager.Instance.SetBaseInfo(EnumList.BASEINFOTYPE.CashCount, 20,true);
        Manager.Instance.Save_BaseInfo();
        }

        Open(-1);

    }


}
