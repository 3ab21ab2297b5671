// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): the types the client names; no
// ad is ever loaded or shown and no reward is ever given.
namespace GoogleMobileAds.Api
{
    public class Reward
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView { }
}
