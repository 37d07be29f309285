/*
 * Drives the OTP entry step of login, showing the configured logo and FSP number and exposing a
 * command that verifies the entered code. OtpClicked locks the page and calls the authentication
 * service. On success it maps the returned user DTO into a UserModel, saves it through the user
 * service and switches to the home page. On a blank code it only alerts; on a failed check it
 * alerts and sends the user back to the login page.
 */
using Boxed.Mapping;
using DorvoRix.Features.Settings;
using DorvoRix.Framework;
using DorvoRix.Helpers;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;
using DorvoRix.Models.Users;
using OTPControl;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Login
{
    [Preserve(AllMembers = true)]
    public class LoginOtpPageViewModel : BaseViewModel
    {
        private string imagePath;
        private string fspNumber;
        private double logoImageWidth;
        private double logoImageHeight;
        private string phone;
        private bool isInvalidPhone;
        private string idNumber;
        private bool isInvalidIdNumber;
        private Command otpCommand;
        private Command goToLoginPageCommand;
        /// <summary>
        /// The initial text matches the value that each return path of OtpClicked restores.
        /// </summary>
        string loginButtonText = "Login";
        public LoginOtpPageViewModel()
        {
            ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["LogoFullColourSVG"];
            FspNumber = AppSettingsManager.Settings["FSPNumber"];
            var width = AppSettingsManager.Settings["LogoWidth"];
            var height = AppSettingsManager.Settings["LogoHeight"];

            LogoImageWidth = Convert.ToDouble(width);
            LogoImageHeight = Convert.ToDouble(height);

            // Command<string> hands the bound command parameter to OtpClicked as the entered code;
            // it still derives from Command, so it fits the OtpCommand property.
            OtpCommand = new Command<string>(OtpClicked);
            GoToLoginPageCommand = new Command(GoToLoginPage);
        }

        public string ImagePath
        {
            get => imagePath;
            set
            {
                if (string.Equals(imagePath, value, StringComparison.Ordinal)) return;
                imagePath = value;
                OnPropertyChanged(nameof(ImagePath));
            }
        }

        public string FspNumber
        {
            get => fspNumber;
            set
            {
                if (string.Equals(fspNumber, value, StringComparison.Ordinal)) return;
                fspNumber = value;
                OnPropertyChanged(nameof(FspNumber));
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
                OnPropertyChanged(nameof(LogoImageWidth));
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
                OnPropertyChanged(nameof(LogoImageHeight));
            }
        }
        public string Phone { get => phone; set { if (string.Equals(phone, value, StringComparison.Ordinal)) return; SetAndRaisePropertyChangedIfDifferentValues(ref phone, value); OnPropertyChanged(nameof(Phone)); } }

        public bool IsInvalidPhone
        {
            get => isInvalidPhone;
            set
            {
                if (isInvalidPhone == value)
                    return;

                isInvalidPhone = value;
                OnPropertyChanged(nameof(IsInvalidPhone));
            }
        }

        public string IdNumber { get => idNumber; set { if (string.Equals(idNumber, value, StringComparison.Ordinal)) return; SetAndRaisePropertyChangedIfDifferentValues(ref idNumber, value); OnPropertyChanged(nameof(IdNumber)); } }

        public bool IsInvalidIdNumber
        {
            get => isInvalidIdNumber;
            set
            {
                if (isInvalidIdNumber == value)
                    return;

                isInvalidIdNumber = value;
                OnPropertyChanged(nameof(IsInvalidIdNumber));
            }
        }

        public string LoginButtonText
        {
            get => loginButtonText;
            set
            {
                if (string.Equals(loginButtonText, value, StringComparison.Ordinal)) return;
                loginButtonText = value;
                OnPropertyChanged(nameof(LoginButtonText));
                // Also raised under the field's lowercase name, so a binding written with that
                // spelling is notified too.
                OnPropertyChanged("loginButtonText");
            }
        }
        public Command OtpCommand
        {
            get => otpCommand;
            set
            {
                if (Equals(otpCommand, value)) return;
                otpCommand = value;
                OnPropertyChanged(nameof(OtpCommand));
            }
        }

        public Command GoToLoginPageCommand
        {
            get => goToLoginPageCommand;
            set
            {
                if (Equals(goToLoginPageCommand, value)) return;
                goToLoginPageCommand = value;
                OnPropertyChanged(nameof(GoToLoginPageCommand));
            }
        }

        private readonly IMapper<PersonalInfoDTO, DorvoRix.Models.Profile.UserModel> mapper = new BoxedMapperMemberToUser();
        /// <summary>
        /// Converts the UserModelDto from a successful OTP check into the UserModel that
        /// UserService stores.
        /// </summary>
        private readonly IMapper<UserModelDto, DorvoRix.Models.Profile.UserModel> mapperToModel = new BoxedMapperUserModelDtoToUser();
        private async void OtpClicked(string SelectedOtp)
        {
            // The flags and button text are set before validation. Each of the three returns below
            // sets the text back to "Login" and the flags back before awaiting its alert or
            // navigation.
            this.IsBusy = true;
            this.IsEnabled = false;
            LoginButtonText = "Verifying...";

            // A null, empty or whitespace-only code is turned away here without calling the
            // service.
            if (string.IsNullOrWhiteSpace(SelectedOtp))
            {
                LoginButtonText = "Login";
                this.IsBusy = false;
                this.IsEnabled = true;
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Login", "Please enter an otp", "Ok");
                return;
            }

            // result.Successful picks the branch; only the success branch reads result.User.
            OtpLoginReturnModel result = await AuthenticationService.VerifyOtpAsync(SelectedOtp);
            if (result.Successful)
            {
                var model = mapperToModel.Map(result.User);
                await UserService.SetPersonalInfoPreferences(model);
                LoginButtonText = "Login";
                this.IsBusy = false;
                this.IsEnabled = true;
                // Navigation is awaited only after SetPersonalInfoPreferences completes, so the
                // saved personal info is in place before the home page opens.
                await Shell.Current.GoToAsync("//HomePage");
                return;
            }
            else
            {
                LoginButtonText = "Login";
                this.IsBusy = false;
                this.IsEnabled = true;
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Login", "Login unsuccessful!", "Ok");
                // GoToLoginPage is async void, so this call starts the move to //LoginPage and
                // returns without waiting for it.
                GoToLoginPage();
                return;
            }
        }

        /// <summary>
        /// Serves both GoToLoginPageCommand and the failure branch of OtpClicked.
        /// </summary>
        private async void GoToLoginPage()
        {
            await Shell.Current.GoToAsync("//LoginPage");
        }
    }
}
