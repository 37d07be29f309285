/*
 * Exposes the claims page's header image, three visibility flags and the navigation and link
 * commands that the page binds to. The constructor reads every value from
 * AppSettingsManager.Settings once, so later changes to those settings are not picked up unless
 * the properties are reassigned. Claim commands navigate through Shell routes. Link commands read
 * a URL setting, build a Uri and hand it to OpenBrowser.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;
using System;
using System.Threading.Tasks;

namespace DorvoRix.ViewModels.Claims
{
    /// <summary>
    /// Keeps all members from being stripped by the Xamarin linker, since they are reached only
    /// through bindings and reflection.
    /// </summary>
    [Preserve(AllMembers = true)]


    public class ClaimsViewModel : BaseViewModel
    {
        private string headerImagePath;

       

        private bool _hasNatisLink;
        private bool _hasClaims;
        private bool _hasFinesLink;



        public ClaimsViewModel()
        {
           
            // The two strings are joined with no separator, so a base of "img/" and a setting of
            // "h.png" give "img/h.png", while a base of "img" would give "imgh.png".
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            //Command Defaults
            FastTrackWindscreenClaimCommand = new Command(FastTrackWindscreenClaimClicked);
            FastTrackGeyserClaimCommand = new Command(FastTrackGeyserClaimClicked);
            GoToSelfServiceCommand = new Command(SelfServiceOTPRequestClicked);
            GotoNewFastTrackClaimPageCommand = new Command(NewFastTrackPageRequestClicked);
            NatisLinkCommand = new Command(NatisLink_Clicked);
            // The setting is read each time the command runs, not at construction, so a bad URL
            // throws only when tapped and outside OpenBrowser's catch.
            DHAeHomeLinkCommand = new Command(async () => await OpenBrowser(new Uri(AppSettingsManager.Settings["DHAeHomeLink"])));
            // Convert.ToBoolean accepts "True" or "False" in any letter case, returns false for
            // null, and throws FormatException for any other text, such as "1" or "yes".
            HasNatisLink = Convert.ToBoolean(AppSettingsManager.Settings["DisplayNatisLinks"]);
            HasClaims = Convert.ToBoolean(AppSettingsManager.Settings["HasFastTrackClaims"]);
            //Command Defaults
            FinesLinkCommand = new Command(FinesLink_Clicked);
            HasFinesLink = Convert.ToBoolean(AppSettingsManager.Settings["DisplayFinesLink"]);

        }

        public bool HasNatisLink
        {
            get
            {
                return _hasNatisLink;
            }

            set
            {
                // Skips the change notification when the value is unchanged, so bound views
                // refresh only on a real change.
                if (_hasNatisLink == value)
                    return;

                _hasNatisLink = value;
                OnPropertyChanged();
            }
        }
        public bool HasFinesLink
        {
            get
            {
                return _hasFinesLink;
            }

            set
            {
                if (_hasFinesLink == value)
                    return;

                _hasFinesLink = value;
                OnPropertyChanged();
            }
        }

        public bool HasClaims
        {
            get
            {
                return _hasClaims;
            }

            set
            {
                if (_hasClaims == value)
                    return;

                _hasClaims = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Gets or sets the header image path.
        /// </summary>
        /// <value>The header image path.</value>
        public string HeaderImagePath
        {
            get { return headerImagePath; }
            set
            {
                // Ordinal comparison, so paths that differ only in letter case still count as a
                // change and raise a notification.
                if (string.Equals(headerImagePath, value, StringComparison.Ordinal))
                    return;

                headerImagePath = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Each command property follows the same pattern: its backing field is set in the
        /// constructor and it notifies only when given a different instance.
        /// </summary>
        public Command FastTrackWindscreenClaimCommand { get => _fastTrackWindscreenClaimCommand; set { if (object.Equals(_fastTrackWindscreenClaimCommand, value)) return; _fastTrackWindscreenClaimCommand = value; OnPropertyChanged(); } }
        Command _fastTrackWindscreenClaimCommand;

        public Command GoToSelfServiceCommand { get => _goToSelfServiceCommand; set { if (object.Equals(_goToSelfServiceCommand, value)) return; _goToSelfServiceCommand = value; OnPropertyChanged(); } }
        Command _goToSelfServiceCommand;

        public Command GotoNewFastTrackClaimPageCommand { get => _gotoNewFastTrackClaimPageCommand; set { if (object.Equals(_gotoNewFastTrackClaimPageCommand, value)) return; _gotoNewFastTrackClaimPageCommand = value; OnPropertyChanged(); } }
        Command _gotoNewFastTrackClaimPageCommand;

        public Command GotoClaimHistoryCommand { get => _gotoClaimHistoryCommand; set { if (object.Equals(_gotoClaimHistoryCommand, value)) return; _gotoClaimHistoryCommand = value; OnPropertyChanged(); } }
        Command _gotoClaimHistoryCommand;

        public Command FastTrackGeyserClaimCommand { get => _fastTrackGeyserClaimCommand; set { if (object.Equals(_fastTrackGeyserClaimCommand, value)) return; _fastTrackGeyserClaimCommand = value; OnPropertyChanged(); } }
        Command _fastTrackGeyserClaimCommand;

        public Command NatisLinkCommand { get => _natisLinkCommand; set { if (object.Equals(_natisLinkCommand, value)) return; _natisLinkCommand = value; OnPropertyChanged(); } }

        Command _natisLinkCommand;
        /// <summary>
        /// An auto-property, unlike the other commands, so reassigning it raises no change
        /// notification and bindings keep the old command.
        /// </summary>
        public Command DHAeHomeLinkCommand { get; set; }

        public Command FinesLinkCommand { get => _finesLinkCommand; set { if (object.Equals(_finesLinkCommand, value)) return; _finesLinkCommand = value; OnPropertyChanged(); } }
        
        Command _finesLinkCommand;

        /// <summary>
        /// async void, as Command requires an Action, so the view receives no task to await. The
        /// route string is resolved against the routes registered with Shell.
        /// </summary>
        private async void FastTrackWindscreenClaimClicked(object obj)
        {
            await Shell.Current.GoToAsync("FastTrackWindscreenClaimPage");
        }

        private async void SelfServiceOTPRequestClicked(object obj)
        {
            await Shell.Current.GoToAsync("SelfServiceOTPRequestPage");
        }
        private async void NewFastTrackPageRequestClicked(object obj)
        {            
            await Shell.Current.GoToAsync("NewFastTrackClaimPage");
        }

        private async void FastTrackGeyserClaimClicked(object obj)
        {
            await Shell.Current.GoToAsync("FastTrackGeyserClaimPage");
        }



        /// <summary>
        /// Any exception from Browser.OpenAsync is caught and ignored, so callers always see the
        /// task complete and the user gets no feedback when no browser opens.
        /// </summary>
        public async Task OpenBrowser(Uri uri)
        {
            try
            {
                // SystemPreferred uses the platform's in-app browser where one is available and
                // shows the page title in its bar.
                await Browser.OpenAsync(uri, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show
                });
            }
            catch (Exception)
            {
                // An unexpected error occurred. No browser may be installed on the device.
            }
        }

        private async void NatisLink_Clicked(object obj)
        {

            string natisLink = AppSettingsManager.Settings["NatisLink"];
            // The Uri is built before calling OpenBrowser, so a relative or malformed setting
            // throws UriFormatException here rather than inside OpenBrowser's catch.
            Uri uri = new Uri(natisLink);
            await OpenBrowser(uri);

        }

        private async void FinesLink_Clicked(object obj)
        {

            // Same flow as NatisLink_Clicked, reading the "FinesLink" setting when tapped.
            string finesLink = AppSettingsManager.Settings["FinesLink"];
            Uri uri = new Uri(finesLink);
            await OpenBrowser(uri);

        }
    }
}
