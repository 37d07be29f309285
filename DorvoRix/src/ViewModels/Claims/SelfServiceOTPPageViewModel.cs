/*
 * Supplies a header background image path, formed by appending the "HeaderBackgroundVisualElement"
 * setting to the app's base image URL.
 */
using System;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Claims
{
    [Preserve(AllMembers = true)]
    public class SelfServiceOTPPageViewModel : BaseViewModel
    {
        private string headerImagePath;

        public SelfServiceOTPPageViewModel()
        {
            // The path is fixed once at construction and only changes if HeaderImagePath is set
            // again.
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
        }

        public string HeaderImagePath
        {
            get => headerImagePath;
            set
            {
                if (string.Equals(headerImagePath, value, StringComparison.Ordinal)) return;
                headerImagePath = value;
                OnPropertyChanged(nameof(HeaderImagePath));
            }
        }
    }
}
