/*
 * Stand-in for the mobile ads plug-in: start-up calls. There is nothing to start here.
 */
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }

        public static void Initialize(string appId)
        {
        }
    }
}
