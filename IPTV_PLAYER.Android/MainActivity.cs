/*
 * Android entry activity: it starts Xamarin.Forms and Essentials and loads the shared App. It also
 * rotates the screen when MediPlayerPage sends setLandscape or setPortrait through
 * MessagingCenter.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;

namespace IPTV_PLAYER.Droid
{
    /// <summary>
    /// Because rotation and screen-size changes are listed here, Android does not recreate the
    /// activity when they happen. The Forms app and a playing stream keep running while the screen
    /// turns.
    /// </summary>
    [Activity(Label = "IPTV_PLAYER", Icon = "@drawable/livetv", Theme = "@style/MainTheme", MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            LoadApplication(new App());

            // MediPlayerPage asks for the rotation; the activity is what can turn the screen.
            MessagingCenter.Subscribe<Views.MediPlayerPage>(this, "setLandscape", sender => RequestedOrientation = ScreenOrientation.Landscape);
            MessagingCenter.Subscribe<Views.MediPlayerPage>(this, "setPortrait", sender => RequestedOrientation = ScreenOrientation.Portrait);
        }
    }
}
