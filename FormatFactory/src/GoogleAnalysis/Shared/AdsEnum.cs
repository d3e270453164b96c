/*
 * Lists four advertising event kinds, each tagged with an Ads attribute label.
 */
namespace GoogleAnalysis.Shared
{
    public enum AdsEnum
    {
        [Ads("广告点击")]
        ClickLink,
        [Ads("广告刷新")]
        ReFresh,
        [Ads("插屏广告")]
        BannerAds,
        [Ads("全屏广告")]
        InterstitialAd
    }
}
