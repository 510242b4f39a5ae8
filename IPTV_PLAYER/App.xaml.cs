/*
 * Starts the app: the constructor loads the XAML, applies the saved theme, initializes the
 * toolkit, licensing and ad settings, and then sets AppShell as the main page, while the lifecycle
 * overrides broadcast LifecycleMessage notifications through MessagingCenter.
 */
using IPTV_PLAYER.Models;
using LibVLCSharp.Forms.Shared;
using MarcTron.Plugin;
using Syncfusion.Licensing;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER
{
    public partial class App : Application
    {

        public string AppVersion { get; }

        public App()
        {
            InitializeComponent();
            // The saved theme replaces the dark one merged by the XAML.
            ViewModels.SettingViewModel.ApplyTheme(Preferences.Get("darkmode", true));
            new Xamarin.CommunityToolkit.Initializer.XCTInitCaller().CallInit();

            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            // The ad settings are set on the shared CrossMTAdmob instance before the shell is
            // created.
            CrossMTAdmob.Current.UserPersonalizedAds = true;
            CrossMTAdmob.Current.ComplyWithFamilyPolicies = true;
            CrossMTAdmob.Current.UseRestrictedDataProcessing = true;
            CrossMTAdmob.Current.AdsId = "YOUR_ADMOB_AD_UNIT_ID";
            Ads.IsVisible = true;
            MainPage = new AppShell();
            // This is assigned only here, because the getter-only property cannot change after
            // construction.
            AppVersion = "PI IPTV XTREAM PLAYER version " + VersionTracking.CurrentVersion;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Each lifecycle override calls the base first and then sends a LifecycleMessage keyed
            // by the event name, so subscribers can react without holding a reference to App.
            MessagingCenter.Send(new LifecycleMessage(), "OnStart");
        }
        protected override void OnSleep()
        {
            base.OnSleep();
            MessagingCenter.Send(new LifecycleMessage(), LifecycleMessage.OnSleep);
        }
        protected override void OnResume()
        {
            base.OnResume();
            MessagingCenter.Send(new LifecycleMessage(), LifecycleMessage.OnResume);
        }
    }
}
