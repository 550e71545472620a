/*
 * Stand-in for the mobile ads plug-in: banner size and position.
 */
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("smart banner");

        private readonly string name;

        private AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition
    {
        Bottom
    }
}
