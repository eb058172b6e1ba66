/*
 * Shows rewarded video ads from Google Mobile Ads (AdMob) and Unity Ads, and reports each outcome
 * to one callback as 1 for a reward or -1 otherwise. Start initializes both networks and requests
 * the first AdMob ad. The AdMob event handlers only set flags, and Update turns those flags into
 * the callback and a reload on a later frame. ShowRewardedAd picks the network from AdType, which
 * flips to Unity after an AdMob show and back to Admob after a Unity Ads show, so requests that
 * follow each other tend to alternate. SetRewardEvent must be called first for results to reach
 * the caller.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

using GoogleMobileAds.Api;

public class AdsHelper : MonoBehaviour
{
    /// <summary>
    /// Set lazily by Instance, and stays null until Instance is first read.
    /// </summary>
    public static AdsHelper instance_ = null;
    //광고 리워드 이벤트
    private Delegate_Void_SetInt dg_RewardEvent; //-1 취소(실패) 1 성공

    // 광고 선행 맨 앞 광고
    enum ADTYPE
    {
        Unity,
        Admob,
    }
    /// <summary>
    /// Chooses which network ShowRewardedAd tries first; it starts at Admob and is flipped by each
    /// show.
    /// </summary>
    ADTYPE AdType = ADTYPE.Admob;
    
    //광고 관련 id 설정
    private const string android_game_id = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    private const string ios_game_id = "YOUR_UNITY_ADS_IOS_GAME_ID";
    private const string rewarded_video_id = "rewardedVideo";
    private string Admob_AppId_Android = "YOUR_ADMOB_ANDROID_APP_ID";
    private string Admob_AppId_Ios = "YOUR_ADMOB_IOS_APP_ID";
    private string Admob_UnitId_Android = "YOUR_ADMOB_ANDROID_REWARDED_UNIT_ID";
    private string Admob_UnitId_Ios = "YOUR_ADMOB_IOS_REWARDED_UNIT_ID";

    string Admob_AppId = string.Empty;
    
    string Admob_UnitId = string.Empty;    

    RewardBasedVideoAd sc_Admob_VideoAd;

    /// <summary>
    /// Set by OnAdClosed and by the debug path of ShowRewardedAd; Update then requests a new AdMob
    /// ad and clears it.
    /// </summary>
    bool bAdMob_Load = false;
    /// <summary>
    /// Set by OnAdRewarded and OnAdClosed; Update reports AdMob_RewardStateNum once and clears it.
    /// </summary>
    bool bAdMob_Reward = false;
    /// <summary>
    /// Stays -1 until OnAdRewarded sets 1, and is reset to -1 before each AdMob show and after each
    /// report.
    /// </summary>
    int AdMob_RewardStateNum = -1;

    // Singletom
    public static AdsHelper Instance
    {
        get
        {
            if (instance_ == null)
            {
                // An AdsHelper already in the scene is reused; a new GameObject named "6_Ads" is
                // created to hold one only when none exists.
                instance_ = FindObjectOfType(typeof(AdsHelper)) as AdsHelper;
                if (instance_ == null)
                {
                    GameObject go = new GameObject("6_Ads");
                    instance_ = go.AddComponent(typeof(AdsHelper)) as AdsHelper;
                }
            }
            return instance_;
        }
    }

    void Start()
    {
        UnityAd_Initialize();

        AdmobAd_Initialize();
    }

    void Update()
    {
        // Example: a fully watched ad raises OnAdRewarded (state 1) and then OnAdClosed, and both
        // set the same flag, so this block runs once with 1 and resets the state. An ad closed
        // early raises only OnAdClosed, so it runs with -1.
        if ( bAdMob_Reward )
        {
            if (dg_RewardEvent != null)
            {
                dg_RewardEvent(AdMob_RewardStateNum);
            }
            bAdMob_Reward = false;
            AdMob_RewardStateNum = -1;
        }

        // A reload asked for by OnAdClosed or by the debug path runs here, at most once per frame.
        if ( bAdMob_Load)
        {
            LoadAd();
            bAdMob_Load = false;
        }
    }

    void UnityAd_Initialize()
    {
        // Only the Android game id is passed, on every platform.
        Advertisement.Initialize(android_game_id);
    }

    void AdmobAd_Initialize()
    {
        // The Android app and unit ids are used on every platform.
        Admob_AppId = Admob_AppId_Android;
        Admob_UnitId = Admob_UnitId_Android;
        MobileAds.Initialize(Admob_AppId);
        
        // 리워드 광고
        sc_Admob_VideoAd = RewardBasedVideoAd.Instance;
        sc_Admob_VideoAd.OnAdLoaded += OnAdLoaded;
        sc_Admob_VideoAd.OnAdFailedToLoad += OnAdFailedToLoad;
        sc_Admob_VideoAd.OnAdOpening += OnAdOpening;
        sc_Admob_VideoAd.OnAdStarted += OnAdStarted;
        sc_Admob_VideoAd.OnAdRewarded += OnAdRewarded;
        sc_Admob_VideoAd.OnAdClosed += OnAdClosed;
        sc_Admob_VideoAd.OnAdLeavingApplication += OnAdLeavingApplication;

        // Requesting now gives the first ShowRewardedAd a chance to find an ad already loaded.
        LoadAd();
    }

    void LoadAd()
    {
        AdRequest request = new AdRequest.Builder().Build();

        // In debug builds the unit id is overwritten with a fixed id before the request, and the
        // overwrite carries over to every later load.
        if (Debug.isDebugBuild)
        {
            Admob_UnitId = "ca-app-pub-3940256099942544/5224354917";
        }        
        
        sc_Admob_VideoAd.LoadAd(request, Admob_UnitId);
    }

    // Methods to handle events raised by the Google Mobile Ads plugin.
    void OnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("OnAdLoaded");
    }
    
    void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("OnAdFailedToLoad");
    }

    void OnAdOpening(object sender, EventArgs e)
    {
        Debug.Log("OnAdOpening");
    }

    void OnAdStarted(object sender, EventArgs e)
    {
        Debug.Log("OnAdStarted");
    }

    void OnAdRewarded(object sender, Reward e)
    {
        Debug.Log("OnAdRewarded");
       
        // OnAdClosed also sets this flag, so the callback fires with 1 if rewarded, otherwise with
        // the -1 reset before the show and after each report.
        bAdMob_Reward = true;
        AdMob_RewardStateNum = 1;
    }

    void OnAdClosed(object sender, EventArgs e)
    {
        Debug.Log("OnAdClosed");
        // Closing always queues both a reload and a result report, whether or not OnAdRewarded
        // ran.
        bAdMob_Load = true;
        bAdMob_Reward = true;
    }

    void OnAdLeavingApplication(object sender, EventArgs e)
    {
        Debug.Log("OnAdLeavingApplication");
    }

    //광고 호출 함수
    public void ShowRewardedAd(int _skip = 0)
    {
        // Exactly one of these ends true: AdMob is shown only when AdType is Admob, an ad is
        // loaded and _skip is 0 or less, and every other case falls to the Unity Ads path.
        bool bAdMob_Show = false;
        bool bUnityAd_Show = false;

        if (AdType == ADTYPE.Admob)
        {
            // A loaded rewarded ad is shown; otherwise a new one is requested and the Unity Ads
            // branch runs.
            if (sc_Admob_VideoAd.IsLoaded())
            {
                bAdMob_Show = true;
            }
            else
            {
                LoadAd();
                bUnityAd_Show = true;
            }
        }
        else if (AdType == ADTYPE.Unity)
        {            
            bUnityAd_Show = true;
        }

        // A positive _skip bypasses the loaded ad and takes the Unity Ads branch.
        if (_skip > 0)
        {
            bAdMob_Show = false;
            bUnityAd_Show = true;
        }
                
        if (bAdMob_Show)
        {
            // Clearing the flags first keeps a pending reload or a leftover state from an earlier
            // ad out of this show's report.
            bAdMob_Load = false;
            bAdMob_Reward = false;
            AdMob_RewardStateNum = -1;            
            sc_Admob_VideoAd.Show();
            // Flipping to Unity sends the next request to Unity Ads first, while the close event
            // reloads AdMob in the meantime.
            AdType = ADTYPE.Unity;
        }
        else if (bUnityAd_Show)
        {
            // Debug builds show no Unity ad: they report 1 at once, flip back to Admob, and queue
            // an AdMob load if none is ready.
            if (Debug.isDebugBuild)
            {
                dg_RewardEvent(1);
                AdType = ADTYPE.Admob;
                if (!sc_Admob_VideoAd.IsLoaded())
                {
                    bAdMob_Load = true;
                }
            }
            else
            {
                string placementId = rewarded_video_id;

                // When the placement is not ready, nothing is shown, no callback fires and AdType
                // stays as it was.
                if (Advertisement.IsReady(placementId))
                {
                    ShowOptions options = new ShowOptions();
                    // The Unity Ads outcome reaches the caller through HandleShowResult, not
                    // through the Update flags.
                    options.resultCallback = HandleShowResult;

                    Advertisement.Show(placementId, options);
                    AdType = ADTYPE.Admob;
                }
            }
        }
    }    

    //광고 리워드 이벤트 함수 설정
    public void SetRewardEvent(Delegate_Void_SetInt _event)
    {
        // Replaces any earlier handler, so only the last caller to set one receives results.
        dg_RewardEvent = _event;
    }

    private void HandleShowResult(ShowResult result)
    {
        // Finished maps to 1, while Skipped and Failed both map to -1; each call is skipped when
        // no handler is set.
        switch (result)
        {
            case ShowResult.Finished:
                if (dg_RewardEvent != null)
                {
                    dg_RewardEvent(1);
                }
                break;
            case ShowResult.Skipped:
                if (dg_RewardEvent != null)
                {
                    dg_RewardEvent(-1);
                }
                break;
            case ShowResult.Failed:
                if (dg_RewardEvent != null)
                {
                    dg_RewardEvent(-1);
                }
                break;
        }
    }
}
