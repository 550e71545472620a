/*
 * Stand-in for the mobile ads plug-in: an ad request and its builder. The request carries nothing
 * that the stand-in looks at.
 */
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
