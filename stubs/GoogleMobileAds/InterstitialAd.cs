/*
 * Stand-in for the mobile ads plug-in: a full-screen ad. Loading finishes on a later frame (an
 * empty ad unit id fails); Show logs it and raises OnAdClosed on a later frame.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() => loaded = !string.IsNullOrEmpty(adUnitId));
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
            Debug.Log("Ads: interstitial shown");
            Engine.Later(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}
