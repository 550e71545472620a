/*
 * Stand-in for the mobile ads plug-in: the one rewarded video. Loading finishes on a later frame
 * (OnAdLoaded, or OnAdFailedToLoad for an empty ad unit id); Show logs it and on a later frame
 * raises OnAdRewarded and then OnAdClosed. Events are never raised inside a call.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Engine.Later(() =>
            {
                if (string.IsNullOrEmpty(adUnitId))
                {
                    loaded = false;
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
                    return;
                }
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("Ads: rewarded video shown");
            Engine.Later(() =>
            {
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
