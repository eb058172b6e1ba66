/*
 * Opens the store over a Manager that has only a ChrList, then checks the cash and money labels, a
 * cash purchase, billing and ad rewards, reading the results back from PlayerPrefs. Open seeds
 * CashCount and Money_0, runs one frame so the Manager starts, then makes the store with its
 * loading panel off and opens it. AdsHelper is checked apart from the store by recording each
 * reported reward value in a list.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics.Experimental;
using Xunit;

public class StoreTests : EngineTest
{
    static Store_Main Open(int cash = 0)
    {
        PlayerPrefs.SetInt("CashCount", cash);
        PlayerPrefs.SetInt("Money_0", 12345);
        Scene.Make<Manager>(setup: m => m.sc_ChrList = Scene.Make<ChrList>(), fill: false);
        Host.Frame(0.02f);
        // The loading panel starts off so that btn_Buy turning it on can be seen.
        Store_Main s = Scene.Make<Store_Main>(setup: c => c.go_Loading.SetActive(false));
        s.Open(-1);
        return s;
    }

    [Fact]
    public void OpensAndBuysHellWithCash()
    {
        // Cash shows as "100", and money shows with a thousands separator.
        Store_Main s = Open(100);
        Assert.Equal("100", s.Label_Cash.text);
        Assert.Equal("12,345", s.Label_Money.text);
        Assert.True(s.go_BuyList[0].activeSelf);

        // This first buy does not unlock: the cash label is moved off its rest position,
        // AllStageLv stays 0 and the store stays open.
        s.btn_BuyHell();
        Host.Frame(0.02f);
        Assert.NotEqual(Vector3.zero, s.Label_Cash.transform.localPosition);
        Assert.Equal(0, PlayerPrefs.GetInt("AllStageLv"));
        Assert.True(s.gameObject.activeSelf);

        // Once cash is set through the Manager, the buy takes 60 (100 to 40), raises AllStageLv to
        // 1 and closes the store. Opening again shows 40 and hides buy entry 0.
        Manager.Instance.SetBaseInfo(EnumList.BASEINFOTYPE.CashCount, 100, true);
        s.btn_BuyHell();
        Assert.Equal(40, PlayerPrefs.GetInt("CashCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("AllStageLv"));
        Assert.False(s.gameObject.activeSelf);
        s.Open(-1);
        Assert.Equal("40", s.Label_Cash.text);
        Assert.False(s.go_BuyList[0].activeSelf);
    }

    [Fact]
    public void BuysThroughBilling()
    {
        Store_Main s = Open();
        // The first buy only shows loading and sends no event. After LetSucceed, the same buy
        // sends exactly one IAP event and hides loading again.
        GameObject b = new GameObject("x@2");
        s.btn_Buy(b);
        Assert.True(s.go_Loading.activeSelf);
        Assert.Empty(AnalyticsEvent.Sent);

        InAppPurchaser.Instance.LetSucceed();
        s.btn_Buy(b);
        Assert.Equal("AnalyticsEvent.IAPTransaction Inapp 5000 cash_0 TEST 0", Assert.Single(AnalyticsEvent.Sent));
        Assert.False(s.go_Loading.activeSelf);

        // With bGoogleIndie set, a buy followed by close must still hide the store.
        Manager.Instance.bGoogleIndie = true;
        s.btn_Buy(b);
        s.btn_Close();
        Assert.False(s.gameObject.activeSelf);
    }

    [Fact]
    public void FreeMoneyAndStoreAdAfterTenMinutes()
    {
        // One second after the helper starts, the free timer reads "9 : 58", and pressing before
        // it ends leaves money unchanged.
        Store_Main s = Open();
        Scene.Make<AdsHelper>();
        Host.Frame(1);
        Assert.Equal("9 : 58", s.Label_FreeTime.text);
        s.btn_FreeMoney();
        Assert.Equal(12345, PlayerPrefs.GetInt("Money_0"));

        // After 600 s the alarm shows. Two presses add 2000 only once and reset the FreeMoney
        // video time to 0.
        Host.Frame(600);
        Assert.True(s.go_FreeAlarm.activeSelf);
        s.btn_FreeMoney();
        s.btn_FreeMoney();
        Assert.Equal("14,345", s.Label_Money.text);
        Assert.Equal(14345, PlayerPrefs.GetInt("Money_0"));
        Assert.Equal(0, csKey.GetVideoTime(csKey.VIDETIMELIST.FreeMoney));

        // In a debug build the store ad pays at once: 4000 money and 20 cash.
        Debug.isDebugBuild = true;
        s.btn_StoreAd();
        Assert.Equal(18345, PlayerPrefs.GetInt("Money_0"));
        Assert.Equal(20, PlayerPrefs.GetInt("CashCount"));
    }

    [Fact]
    public void AdsHelperReportsRewards()
    {
        // In a debug build the reward of 1 is reported at once.
        List<int> got = new List<int>();
        Debug.isDebugBuild = true;
        AdsHelper a = Scene.Make<AdsHelper>();
        Host.Frame(0.02f);
        a.SetRewardEvent(got.Add);
        a.ShowRewardedAd();
        Assert.Equal(new[] { 1 }, got);

        // Without debug, a filled video reports nothing on show and reports 1 after the next
        // frame. A skipped Unity Ads result reports -1.
        Debug.isDebugBuild = false;
        RewardBasedVideoAd.Instance.LetFill(true);
        Host.Frame(0.02f);
        a.ShowRewardedAd();
        Assert.Single(got);
        Host.Frame(0.02f);
        Assert.Equal(new[] { 1, 1 }, got);

        Advertisement.SetReady("rewardedVideo", ShowResult.Skipped);
        a.ShowRewardedAd();
        Assert.Equal(new[] { 1, 1, -1 }, got);

        // A frame between the rewarded and closed events: the reward is reported once.
        RewardBasedVideoAd.Instance.OnAdRewarded += (o, e) => Host.Frame(0.02f);
        // Two shows and one frame must add exactly 1 and then -1.
        RewardBasedVideoAd.Instance.LetFill(true);
        a.ShowRewardedAd();
        a.ShowRewardedAd();
        Host.Frame(0.02f);
        Assert.Equal(new[] { 1, 1, -1, 1, -1 }, got);
    }
}
