/*
 * Android entry point: the launcher activity initialises Xamarin.Essentials, then Xamarin.Forms,
 * and hands the shared App to the Forms activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DorvoRix.Droid
{
    /// <summary>
    /// Handling these changes itself keeps Android from recreating the activity, and reloading App,
    /// on rotation or resize.
    /// </summary>
    [Activity(Label = "DorvoRix", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
