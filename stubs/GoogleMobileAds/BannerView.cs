/*
 * Stand-in for the mobile ads plug-in: a banner. Loading shows it on a later frame (an empty ad
 * unit id fails); Destroy removes it.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize size;
        private readonly AdPosition position;
        private bool shown;
        private bool destroyed;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                if (destroyed || shown)
                {
                    return;
                }
                if (string.IsNullOrEmpty(adUnitId))
                {
                    // This stub has no load events and only logs, whereas the plug-in's banner
                    // raises OnAdLoaded or OnAdFailedToLoad.
                    Debug.Log("Ads: banner failed to load (no ad unit id)");
                    return;
                }
                shown = true;
                Debug.Log("Ads: banner shown (" + size + ", " + position + ")");
            });
        }

        public void Destroy()
        {
            destroyed = true;
            if (shown)
            {
                shown = false;
                Debug.Log("Ads: banner removed");
            }
        }
    }
}
