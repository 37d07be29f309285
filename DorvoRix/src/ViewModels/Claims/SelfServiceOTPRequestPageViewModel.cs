/*
 * Supplies the header image path and a command that moves the user forward to the OTP page through
 * Shell navigation.
 */
using System;
using Xamarin.Forms;
using System.Runtime;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Claims
{
    [Preserve(AllMembers = true)]
    public class SelfServiceOTPRequestPageViewModel : BaseViewModel
    {
        private string headerImagePath;
        private Command _goToSelfServiceOTPCommand;
        public SelfServiceOTPRequestPageViewModel()
        {
            // The header path is built the same way as on the OTP page: base URL plus the
            // "HeaderBackgroundVisualElement" setting.
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            GoToSelfServiceOTPCommand = new Command(OTPRequestClicked);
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

        public Command GoToSelfServiceOTPCommand
        {
            get => _goToSelfServiceOTPCommand;
            set
            {
                if (Equals(_goToSelfServiceOTPCommand, value)) return;
                _goToSelfServiceOTPCommand = value;
                // The notification is raised for GoToSelfServiceOTPCommand by caller member name,
                // and only when a different instance is assigned.
                OnPropertyChanged();
            }
        }

        private async void OTPRequestClicked(object obj)
        {
            // Goes to the route named after the SelfServiceOTPPage class, which must be registered
            // with Shell under that exact name.
            await Shell.Current.GoToAsync(nameof(Views.Claims.SelfServiceOTPPage));
        }
    }
}
