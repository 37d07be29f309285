// Stand-in for Xamarin.Essentials.Platform: the Android head's Init(activity, bundle) call. Objects stand
// for the Android types; the activity is only remembered.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static object CurrentActivity { get; private set; }

        public static void Init(object activity, object bundle)
        {
            CurrentActivity = activity;
        }
    }
}
