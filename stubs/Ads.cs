// Stand-in for the two rewarded-video ad SDKs that AdsHelper calls. No ad is ever ready or filled
// by itself: only a test's own Advertisement.SetReady or RewardBasedVideoAd.LetFill makes one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // placement id -> the result its one show will report
        internal static Dictionary<string, ShowResult> ReadyList = new Dictionary<string, ShowResult>();

        public static void Initialize(string _gameId)
        {
            Debug.Log("Advertisement.Initialize " + _gameId);
        }

        public static bool IsReady(string _placementId)
        {
            return ReadyList.ContainsKey(_placementId);
        }

        /// <summary>A placement that is not ready reports Failed.</summary>
        public static void Show(string _placementId, ShowOptions _options)
        {
            ShowResult result;
            if (!ReadyList.TryGetValue(_placementId, out result))
                result = ShowResult.Failed;
            ReadyList.Remove(_placementId);
            Debug.Log("Advertisement.Show " + _placementId + " -> " + result);
            // The callback runs at once, inside Show; the Unity Ads SDK reports the result later,
            // when the ad closes.
            _options?.resultCallback?.Invoke(result);
        }

        /// <summary>Test hook: the placement is ready, and its next show reports _result.</summary>
        public static void SetReady(string _placementId, ShowResult _result)
        {
            ReadyList[_placementId] = _result;
        }
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string _appId)
        {
            Debug.Log("MobileAds.Initialize " + _appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>
    /// Carries no Type or Amount, unlike the Google Mobile Ads Reward.
    /// </summary>
    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance_;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance_ == null)
                    instance_ = new RewardBasedVideoAd();
                return instance_;
            }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        bool bFill;
        bool bFillRewarded;
        bool bLoaded;
        bool bLoadedRewarded;

        /// <summary>Test hook: the next LoadAd fills; its show grants the reward only if _rewarded.</summary>
        public void LetFill(bool _rewarded)
        {
            bFill = true;
            bFillRewarded = _rewarded;
        }

        public void LoadAd(AdRequest _request, string _unitId)
        {
            if (!bFill)
            {
                Debug.Log("RewardBasedVideoAd.LoadAd " + _unitId + " -> no fill");
                // OnAdFailedToLoad and OnAdLoaded fire synchronously inside LoadAd here; the
                // Google SDK raises them later, after its network request.
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
                return;
            }
            bFill = false;
            bLoaded = true;
            bLoadedRewarded = bFillRewarded;
            Debug.Log("RewardBasedVideoAd.LoadAd " + _unitId + " -> loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return bLoaded;
        }

        public void Show()
        {
            if (!bLoaded)
            {
                Debug.Log("RewardBasedVideoAd.Show -> nothing loaded");
                return;
            }
            bLoaded = false;
            Debug.Log("RewardBasedVideoAd.Show" + (bLoadedRewarded ? " -> rewarded" : " -> closed unrewarded"));
            // All show events fire within one call here, and OnAdLeavingApplication is never
            // raised; the SDK raises them as the user watches.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (bLoadedRewarded)
                OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
