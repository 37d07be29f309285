/*
 * Serves as the app's root Shell: the constructor sets a ShellViewModel as binding context, builds
 * the XAML, registers the push routes and queues two start-up checks on the main thread. Both
 * checks read the same stored preferences ("StayLoggedIn", "AppVersion", "AuthToken") and compare
 * the stored version with AppSettingsManager.Settings["AppVersion"]. When all three conditions
 * hold, they jump straight to the absolute route //HomePage. OnNavigating lets pops pass
 * untouched, and on a tab switch it resets the pushed stacks of the tabs in dptabbar to their
 * roots.
 */
using System;
using Xamarin.Forms;
using DorvoRix.ViewModels;
using DorvoRix.Views;
using DorvoRix.Views.Password;
using DorvoRix.Views.Profile;
using Xamarin.Essentials;
using DorvoRix.Views.Claims;
using System.Threading.Tasks;
using DorvoRix.Views.Products;
using DorvoRix.Views.TwentyFourHourAssist;
using Syncfusion.XForms.TabView;
using DorvoRix.Views.Policy;
using DorvoRix.Views.Account;
using DorvoRix.Views.Chat;
using DorvoRix.Views.Panic;
using DorvoRix.Views.Settings;
using DorvoRix.Views.Login;
using System.Linq;

namespace DorvoRix
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            // Set before InitializeComponent so the bindings declared in the XAML resolve against
            // this view model as soon as they are created.
            BindingContext = new ShellViewModel();
            InitializeComponent();
            // Registering here, before either queued check can run, means every named route exists
            // before any GoToAsync call from this shell.
            RegisterAllRoutes();
            // These run on the main thread after the constructor returns, since navigation must
            // run there and Shell.Current is set only once the shell is the main page.
            Device.BeginInvokeOnMainThread(() => this.StayLoggedIn());
            Device.BeginInvokeOnMainThread(() => this.AppVersionCheck());
        }

        /// <summary>
        /// Maps route names to page types in Routing's table, so GoToAsync can push these pages by
        /// name even though they are not items in the shell's visual hierarchy.
        /// </summary>
        private void RegisterAllRoutes()
        {
            Routing.RegisterRoute("AboutPage", typeof(AboutPage));
            Routing.RegisterRoute("PanicPage", typeof(PanicPage));
            Routing.RegisterRoute("PanicItemPage", typeof(PanicItemPage));
            Routing.RegisterRoute("RecentChatPage", typeof(RecentChatPage));
            Routing.RegisterRoute("ChatMessagePage", typeof(ChatMessagePage));
            Routing.RegisterRoute("ChatMessageViewPage", typeof(ChatMessageViewPage));
            Routing.RegisterRoute("FastTrackWindscreenClaimPage", typeof(FastTrackWindscreenClaimPage));
            Routing.RegisterRoute("SelfServiceOTPRequestPage", typeof(SelfServiceOTPRequestPage));
            Routing.RegisterRoute("NewFastTrackClaimPage", typeof(NewFastTrackClaimPage));
            Routing.RegisterRoute("ClaimHistoryPage", typeof(ClaimHistoryPage));
            Routing.RegisterRoute("SelfServiceOTPPage", typeof(SelfServiceOTPPage));
            Routing.RegisterRoute("FastTrackGeyserClaimPage", typeof(FastTrackGeyserClaimPage));
            Routing.RegisterRoute("ProfilePage", typeof(ProfilePage));
            Routing.RegisterRoute("ProfileDetailsPage", typeof(ProfileDetailsPage));
            Routing.RegisterRoute("ProfileDetailsEditPage", typeof(ProfileDetailsEditPage));
            Routing.RegisterRoute("DependantDetailsPage", typeof(DependantDetailsPage));
            Routing.RegisterRoute("DependantDetailsEditPage", typeof(DependantDetailsEditPage));
            Routing.RegisterRoute("DependantDetailsAddPage", typeof(DependantDetailsAddPage));
            Routing.RegisterRoute("ProductsPage", typeof(ProductsPage));
            Routing.RegisterRoute("ProductInfoPage", typeof(ProductInfoPage));
            Routing.RegisterRoute("ForgotPasswordPage", typeof(ForgotPasswordPage));
            Routing.RegisterRoute("ResetPasswordPage", typeof(ResetPasswordPage));
            Routing.RegisterRoute("ActivateAccountPage", typeof(ActivateAccountPage));
            Routing.RegisterRoute("SettingsPage", typeof(SettingsPage));
            Routing.RegisterRoute("FastTrackWindscreenClaimPage", typeof(FastTrackWindscreenClaimPage));
            Routing.RegisterRoute("SelfServiceOTPRequestPage", typeof(SelfServiceOTPRequestPage));
            Routing.RegisterRoute("NewFastTrackClaimPage", typeof(NewFastTrackClaimPage));
            Routing.RegisterRoute("ClaimHistoryPage", typeof(ClaimHistoryPage));
            Routing.RegisterRoute("SelfServiceOTPPage", typeof(SelfServiceOTPPage));
            Routing.RegisterRoute("FastTrackGeyserClaimPage", typeof(FastTrackGeyserClaimPage));
            Routing.RegisterRoute("PolicyPage", typeof(PolicyPage));
            Routing.RegisterRoute("PolicyProductInfoPage", typeof(PolicyProductInfoPage));
            Routing.RegisterRoute("PolicyItemDetailsPage", typeof(PolicyItemDetailsPage));
            Routing.RegisterRoute("DriversLicenseScan", typeof(DriversLicenseScan));
            Routing.RegisterRoute("VehicleLicenseScan", typeof(VehicleLicenseScan));
            Routing.RegisterRoute("DocumentScanPage", typeof(DocumentScanPage));
            Routing.RegisterRoute("PhotoScanPage", typeof(PhotoScanPage));
            Routing.RegisterRoute("LicenseScanResults", typeof(LicenseScanResults));
            Routing.RegisterRoute("DriversLicenseDetailPage", typeof(DriversLicenseDetailPage));
            Routing.RegisterRoute("VehicleLicenseDetailPage", typeof(VehicleLicenseDetailPage));
            Routing.RegisterRoute("TwentyFourHourAssistServicesPage", typeof(TwentyFourHourAssistServicesPage));
            Routing.RegisterRoute("TwentyFourHourAssistServiceInfoPage", typeof(TwentyFourHourAssistServiceInfoPage));
            Routing.RegisterRoute("LoginOtpPage", typeof(LoginOtpPage));
      
        }

       
        private async Task StayLoggedIn()
        {
            // Missing keys fall back to false and "", so a fresh install never skips the login
            // flow.
            bool stayLoggedIn = Preferences.Get("StayLoggedIn", false);
            string preferenceAppVersion = Preferences.Get("AppVersion", "");
            string appVersion = AppSettingsManager.Settings["AppVersion"];
            string preferenceToken = Preferences.Get("AuthToken", "");
            // All three must hold. For example, stored AppVersion "" against any non-empty
            // configured version fails the match, and so does a stored version that differs from
            // the current configured one. In either case the current page stays.
            if (stayLoggedIn 
                && preferenceAppVersion == appVersion
                && !string.IsNullOrEmpty(preferenceToken))
            {
                // The leading "//" makes this an absolute Shell route, so the HomePage item
                // replaces the current navigation state instead of being pushed on top.
                await Shell.Current.GoToAsync("//HomePage");
            }
        }

        /// <summary>
        /// As in StayLoggedIn, a matching stored version opens home only for a member who chose to
        /// stay logged in and has a token.
        /// </summary>
        private async Task AppVersionCheck()
        {
            // Same test as StayLoggedIn in a different order; && stops at the first false
            // condition, so the later preference reads are skipped once one fails.
            string appVersion = AppSettingsManager.Settings["AppVersion"];
            if (Preferences.Get("AppVersion", "") == appVersion
                && Preferences.Get("StayLoggedIn", false)
                && !string.IsNullOrEmpty(Preferences.Get("AuthToken", "")))
            {
                await Shell.Current.GoToAsync("//HomePage");
            }
        }


        /// <summary>
        /// Runs before each Shell navigation completes; base is called first so Shell's own
        /// handling still happens before the tab reset below.
        /// </summary>
        protected override void OnNavigating(ShellNavigatingEventArgs args)
        {
            base.OnNavigating(args);
            if 
            (
                args.Source == ShellNavigationSource.PopToRoot 
                || args.Source == ShellNavigationSource.Pop
            )
            {
               
                // Back navigation is left alone, so popping within a tab does not trigger the
                // reset of the other tabs' stacks.
                return;
            }
            else if (args.Source == ShellNavigationSource.ShellSectionChanged) // switched from one root tab to another
            {
                foreach (ShellSection section in dptabbar.Items) // Run through the tabs
                {
                    // Stack[0] is the tab's root page, so Count > 1 means pages were pushed. For a
                    // stack of [root, ClaimHistoryPage, SelfServiceOTPPage], the count is 3 and
                    // PopToRootAsync leaves only the root. A null section or Stack makes the
                    // comparison false, so that tab is skipped.
                    if (section?.Stack?.Count > 1)
                        section.Stack[1].Navigation.PopToRootAsync(); // Prepares the tabs behind the scenes so that when we move back to it will be at the root.
                }
            }
        }
        
    }
}
