/*
 * View model for a menu of help links and an assistance page. One command navigates to a Shell
 * route. The other three each read a URL from app settings, turn it into a Uri and hand it to
 * OpenBrowser, which opens the system browser and swallows any launch failure. HasNatisLink is
 * read from settings once per instance so the view can show or hide the link.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Menus
{
    [Preserve(AllMembers = true)]
    public class TwentyFourHourMenuViewModel : BaseViewModel
    {
        private string headerImagePath;

        public TwentyFourHourMenuViewModel()
        {
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            // Every command is created before the view binds.
            NatisLinkCommand = new Command(NatisLink_Clicked);
            DHAeHomeLinkCommand = new Command(DHAeHomeLink_Clicked);
            TentyFourHourAssistServicesCommand = new Command(TentyFourHourAssistServicesClicked);
            FinesLinkCommand = new Command(FinesLink_Clicked);
        }

        public string HeaderImagePath
        {
            get => headerImagePath;
            set
            {
                if (string.Equals(headerImagePath, value, StringComparison.Ordinal))
                    return;
                headerImagePath = value;
                OnPropertyChanged();
            }
        }

        public Command TentyFourHourAssistServicesCommand { get; set; }
        public Command NatisLinkCommand { get; set; }
        public Command DHAeHomeLinkCommand { get; set; }
        public Command FinesLinkCommand { get; set; }
        /// <summary>
        /// Evaluated once when the instance is created, before the constructor body runs.
        /// Convert.ToBoolean accepts "true" or "false" text in any letter case and throws
        /// FormatException for other text.
        /// </summary>
        public bool HasNatisLink { get; } = Convert.ToBoolean(AppSettingsManager.Settings["DisplayNatisLinks"]);

        private async void TentyFourHourAssistServicesClicked(object obj)
        {
            await Shell.Current.GoToAsync("TwentyFourHourAssistServicesPage");
        }

        public async Task OpenBrowser(Uri uri)
        {
            try
            {
                // SystemPreferred lets the platform choose its in-app browser view where one
                // exists. TitleMode.Show displays the page title.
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
            // The setting must hold an absolute URI. The Uri constructor throws on a malformed or
            // relative string, and that happens before OpenBrowser's try block is reached.
            var natisLink = AppSettingsManager.Settings["NatisLink"];
            var uri = new Uri(natisLink);

            await OpenBrowser(uri);
        }
        
        private async void DHAeHomeLink_Clicked(object obj)
        {
            var eHomeLink = AppSettingsManager.Settings["DHAeHomeLink"];
            var uri = new Uri(eHomeLink);

            await OpenBrowser(uri);
        }
        
        private async void FinesLink_Clicked(object obj)
        {
            var finesLink = AppSettingsManager.Settings["FinesLink"];
            var uri = new Uri(finesLink);

            await OpenBrowser(uri);
        }
    }
}
