/*
 * Backs the login landing page, loading the logo path, logo size and FSP number from settings and
 * wiring buttons that move between pages through Shell routes. It derives from LoginViewModel, so
 * the same page also carries Username, LoginButtonText and the inherited OTP request command. The
 * navigation handlers here are independent of one another and share no state beyond the inherited
 * properties.
 */
using DorvoRix.Framework;
using DorvoRix.Helpers;
using FFImageLoading;
using FFImageLoading.Config;
using Newtonsoft.Json;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorvoRix.ViewModels.Login
{
    [FFImageLoading.Preserve(AllMembers = true)]
    public class LoginPageViewModel : LoginViewModel
    {
        private string imagePath;
        private string fspNumber;
        private double logoImageWidth;
        private double logoImageHeight;
        private Command loginCommand;
        private Command signUpCommand;
        private Command otpCommand;
        private Command forgotPasswordCommand;
        private Command socialMediaLoginCommand;
        public Command LoginCommandTest { get; }
        public Command WalkthroughCommand { get; }
        public LoginPageViewModel()
        {
            // Each command is created once here and stored, so bindings see one stable instance;
            // the setters below raise PropertyChanged only if a command is later replaced.
            LoginCommandTest = new Command(OnLoginClicked);
            WalkthroughCommand = new Command(OnWalkthroughClicked);
            LoginCommand = new Command(LoginClicked);
            SignUpCommand = new Command(SignUpClicked);
            OtpCommand = new Command(OtpClicked);
            ForgotPasswordCommand = new Command(ForgotPasswordClicked);
            SocialMediaLoginCommand = new Command(SocialLoggedIn);

            // The base URL and the setting value are joined with no separator added, as on the OTP
            // page.
            ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["LogoFullColourSVG"];
            FspNumber = AppSettingsManager.Settings["FSPNumber"];

            var width = AppSettingsManager.Settings["LogoWidth"];
            var height = AppSettingsManager.Settings["LogoHeight"];

            // The parse uses the current culture: "120" becomes 120.0, and text that is not a
            // number throws while the page model is being built.
            LogoImageWidth = Convert.ToDouble(width);
            LogoImageHeight = Convert.ToDouble(height);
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

        private async void OnLoginClicked(object obj)
        {
            // Prefixing with `//` switches to a different navigation stack instead of pushing to the active one
            await Shell.Current.GoToAsync("//AboutPage");
        }

        private async void OnWalkthroughClicked(object obj)
        {
            // The walkthrough is a shell element (its own TabBar), so its route is absolute.
            await Shell.Current.GoToAsync($"//WalkThroughPage");
        }

        public Command LoginCommand
        {
            get => loginCommand;
            set
            {
                if (Equals(loginCommand, value)) return;
                loginCommand = value;
                OnPropertyChanged(nameof(LoginCommand));
            }
        }
        public Command SignUpCommand
        {
            get => signUpCommand;
            set
            {
                if (Equals(signUpCommand, value)) return;
                signUpCommand = value;
                OnPropertyChanged(nameof(SignUpCommand));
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
        public Command ForgotPasswordCommand
        {
            get => forgotPasswordCommand;
            set
            {
                if (Equals(forgotPasswordCommand, value)) return;
                forgotPasswordCommand = value;
                OnPropertyChanged(nameof(ForgotPasswordCommand));
            }
        }
        public Command SocialMediaLoginCommand
        {
            get => socialMediaLoginCommand;
            set
            {
                if (Equals(socialMediaLoginCommand, value)) return;
                socialMediaLoginCommand = value;
                OnPropertyChanged(nameof(SocialMediaLoginCommand));
            }
        }

        private async void LoginClicked(object obj)
        {
        }

        /// <summary>
        /// With no // prefix, ActivateAccountPage is pushed above the login page, and going back
        /// returns here.
        /// </summary>
        private async void SignUpClicked(object obj)
        {
            await Shell.Current.GoToAsync("ActivateAccountPage");
        }

        /// <summary>
        /// The command parameter must be the tapped Label; anything else leaves lbl null, and the
        /// first assignment throws before any navigation. The label flashes translucent white for
        /// 100 ms (#70FFFFFF is ARGB, alpha 0x70, about 44% opaque), turns transparent, and after a
        /// further 200 ms (300 ms in all) the forgot-password page is pushed.
        /// </summary>
        private async void ForgotPasswordClicked(object obj)
        {
            var lbl = obj as Label;
            lbl.BackgroundColor = Color.FromHex("#70FFFFFF");
            await Task.Delay(100);
            lbl.BackgroundColor = Color.Transparent;
            await Task.Delay(200);

            await Shell.Current.GoToAsync($"ForgotPasswordPage");
        }

        private void SocialLoggedIn(object obj)
        {
        }

        /// <summary>
        /// Pushes LoginOtpPage directly, without the OTP request that LoginViewModel.LogIn makes
        /// before reaching the same page.
        /// </summary>
        private async void OtpClicked(object obj)
        {
            await Shell.Current.GoToAsync($"LoginOtpPage");
        }

    }
}
