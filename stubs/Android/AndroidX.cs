// Stand-in for AndroidX (Xamarin.AndroidX.AppCompat): only the types that the Android head and this platform
// stand-in use.
namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}

namespace AndroidX.AppCompat.Widget
{
    // The navigation bar of a NavigationPage.
    public class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Android.Content.Context context) : base(context)
        {
        }

        public string Title { get; set; }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }
}
