// Stand-in for Plugin.MtAdmob (not served here): the ad options and the ad banner, which shows no ad.
using Xamarin.Forms;

namespace MarcTron.Plugin
{
    public class MTAdmobOptions
    {
        public bool UserPersonalizedAds { get; set; }
        public bool ComplyWithFamilyPolicies { get; set; }
        public bool UseRestrictedDataProcessing { get; set; }
        public string AdsId { get; set; }
    }

    public static class CrossMTAdmob
    {
        public static MTAdmobOptions Current { get; } = new MTAdmobOptions();
    }
}

namespace MarcTron.Plugin.Controls
{
    /// <summary>
    /// The ad banner's place; no ad service is reachable here, so it stays empty.
    /// </summary>
    public class MTAdView : View
    {
        public static readonly BindableProperty AdUnitIdProperty = BindableProperty.Create(nameof(AdUnitId), typeof(string), typeof(MTAdView), null);
        public static readonly BindableProperty AdsIdProperty = BindableProperty.Create(nameof(AdsId), typeof(string), typeof(MTAdView), null);

        public string AdUnitId { get => (string)GetValue(AdUnitIdProperty); set => SetValue(AdUnitIdProperty, value); }
        public string AdsId { get => (string)GetValue(AdsIdProperty); set => SetValue(AdsIdProperty, value); }
    }
}
