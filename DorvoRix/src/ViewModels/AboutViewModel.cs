/*
 * Backs an About screen. The constructor reads the logo path and size from app settings, and
 * LoadAsync starts fetching the tenant's about-us text through IAboutService. GetAboutUs strips
 * HTML from the service reply and wraps it in an AboutUsModel. LoadAboutUsModel turns any failure
 * into a model that carries an error message, and LoadAboutUs assigns the result to AboutUs for
 * binding. The web command opens a fixed site in the system browser.
 */
using DorvoRix.Features.Api.About;
using DorvoRix.Helpers;
using DorvoRix.Models.About;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorvoRix.ViewModels
{
    using FFImageLoading;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;

    [Preserve(AllMembers = true)]
    public class AboutViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved on every read: a registered implementation is used if there is one, otherwise a
        /// new AboutService is built each time.
        /// </summary>
        public IAboutService AboutService => DependencyService.Get<IAboutService>() ?? new AboutService();

        private string headerImagePath;
        private string aboutUsHtml;
        private AboutUsModel _aboutUsModel;
        private double logoImageWidth;
        private double logoImageHeight;

        public AboutViewModel()
        {
            Title = "About";
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["LogoWhiteColourPNG"];
            string width = AppSettingsManager.Settings["AboutLogoWidth"];
            string height = AppSettingsManager.Settings["AboutLogoHeight"];
            LogoImageWidth = Convert.ToDouble(width);
            LogoImageHeight = Convert.ToDouble(height);

            OpenWebCommand = new Command(async () => await Browser.OpenAsync("https://www.vendor-site.example"));
        }

        public ICommand OpenWebCommand { get; }

        public AboutUsModel AboutUs
        {
            get => _aboutUsModel;
            set
            {
                // Skips the notification when the new model equals the current one.
                if (Equals(_aboutUsModel, value))
                    return;
                SetProperty(ref _aboutUsModel, value);
            }
        }

        public string AboutUsHtml
        {
            get => aboutUsHtml;
            set
            {
                if (string.Equals(aboutUsHtml, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref aboutUsHtml, value);
            }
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

        public double LogoImageWidth
        {
            get => logoImageWidth;
            set
            {
                if (logoImageWidth == value)
                    return;
                logoImageWidth = value;
                OnPropertyChanged();
            }
        }

        public double LogoImageHeight
        {
            get => logoImageHeight;
            set
            {
                if (logoImageHeight == value)
                    return;
                logoImageHeight = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// LoadAboutUs is async void and not awaited, so the returned task completes without
        /// waiting for the about text, and AboutUs is filled in later.
        /// </summary>
        public override Task LoadAsync()
        {
            LoadAboutUs();
            return base.LoadAsync();
        }

        public async void LoadAboutUs()
        {
            // On success AboutUs is assigned both inside LoadAboutUsModel and here, and this
            // second assignment passes the same object, so the setter returns early. On failure
            // this is the only place the error model reaches AboutUs.
            AboutUs = await LoadAboutUsModel();
        }

        public async Task<AboutUsModel> LoadAboutUsModel()
        {
            try
            {
                var about = await GetAboutUs();
                AboutUs = about;
                return about;
            }
            catch (Exception)
            {
                // Any exception from the fetch, including one from the service call, produces a
                // model whose text is this message instead of propagating.
                var aboutError = new AboutUsModel();
                aboutError.AboutUsHtml = "Failed to Load Item";
                return aboutError;
            }
        }

        private async Task<AboutUsModel> GetAboutUs()
        {
            var tenantId = Features.Settings.DefaultSettings.HaloNext_TenantId;

            // Without a positive tenant id no request is made and an empty model is returned.
            if (tenantId > 0)
            {
                string htmlInfo = await AboutService.GetAboutUs(tenantId);
                string text = HTMLhelper.RemoveHTML(htmlInfo);

                // Text that is empty or only whitespace after stripping, such as a reply made only
                // of tags, is replaced by a fallback message.
                if (string.IsNullOrEmpty(text) || string.IsNullOrWhiteSpace(text))
                    text = "Information unavailable. Please contact your broker.";

                return new AboutUsModel()
                {
                    AboutUsHtml = text
                };
            }
            else
            {
                return new AboutUsModel();
            }
        }
    }
}
