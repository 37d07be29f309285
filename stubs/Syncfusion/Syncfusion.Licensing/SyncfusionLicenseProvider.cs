// Stand-in for Syncfusion.Licensing (not served): only the member DorvoRix calls, RegisterLicense.
// The licence check stays in force: this stand-in can validate no key, so it refuses every key, and the
// first Syncfusion control created after a refused registration posts a licence notice once, as the
// library does for an app without a valid key. The controls go on working under it.
using System;
using Xamarin.Forms;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
            // No key, empty or not, can be validated here.
            LicenseNotice.Refuse();
        }
    }

    /// <summary>The licence state the control stand-ins share.</summary>
    internal static class LicenseNotice
    {
        const string Notice = "This copy of the app has no valid Syncfusion licence key, so its Syncfusion controls run unlicensed.";

        static readonly object Gate = new object();
        static bool refused;
        static bool posted;
        static bool shown;

        // Each start of the app registers again, and each start shows the notice once.
        internal static void Refuse()
        {
            lock (Gate)
            {
                refused = true;
                shown = false;
                posted = false;
            }
        }

        /// <summary>Called by every control's constructor.</summary>
        internal static void ControlCreated()
        {
            lock (Gate)
            {
                if (!refused || shown || posted)
                    return;
                posted = true;
            }

            try
            {
                Device.BeginInvokeOnMainThread(Show);
            }
            catch (InvalidOperationException)
            {
                // Forms is not started yet: the next control tries again.
                lock (Gate)
                    posted = false;
            }
        }

        static void Show()
        {
            var page = Application.Current?.MainPage;
            lock (Gate)
            {
                posted = false;
                if (page == null || shown)
                    return; // no page to show it on yet: the next control tries again
                shown = true;
            }
            page.DisplayAlert("Syncfusion License", Notice, "OK");
        }
    }
}
