/*
 * Stand-in for the mobile ads plug-in: a custom native ad. None is ever delivered here.
 */
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
