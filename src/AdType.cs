/// The numbers PluginManager passes to ShowAd and RemoveAd; the "ad_type" of a native message casts to these.
public enum AdType
{
    AdTypeBannerAds = 2720,
    AdTypeInterstitialAds = 2722,
    AdTypeRewardedAds = 2724
}
