// Stand-in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity: LoadApplication makes the app current and
// puts its MainPage on the phone's screen (Phone); the activity's start and the back button reach the app.
using Android.OS;
using AndroidX.AppCompat.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AppCompatActivity
    {
        Application _application;
        bool _started;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected void LoadApplication(Application application)
        {
            if (application == null)
                throw new System.ArgumentNullException(nameof(application));
            _application = application;
            Application.SetCurrentApplication(application);
            Phone.Load(this, application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_application != null && !_started)
            {
                _started = true;
                _application.SendStart();
            }
        }

        public override void OnBackPressed()
        {
            if (Phone.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }
    }
}
