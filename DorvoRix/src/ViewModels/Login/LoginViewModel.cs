/*
 * Holds the shared login fields and the OTP request step used by the login pages. Its bindable
 * properties report changes to the view. LogIn checks the username, asks the authentication
 * service to send an OTP, and then either moves on to the OTP page or shows the service's message.
 * LoginPageViewModel derives from this class.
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
using Boxed.Mapping;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Users;
using System.Net.Http;
using System.Net.Http.Headers;
using DorvoRix.Features.Settings;
using System.Windows.Input;

namespace DorvoRix.ViewModels.Login
{
    [FFImageLoading.Preserve(AllMembers = true)]
    public class LoginViewModel: BaseViewModel
    {
        private string email;
        private string phone;
        private string password;
        private bool isInvalidEmail;
        private bool isInvalidPhone;
        /// <summary>
        /// The initial text matches the value that each branch of LogIn restores, so the button
        /// reads the same before and after a request.
        /// </summary>
        string loginButtonText = "Request OTP";
        private string username;

        private readonly IMapper<PersonalInfoDTO, DorvoRix.Models.Profile.UserModel> mapper = new BoxedMapperMemberToUser();

        public LoginViewModel()
        {
            
        }

        /// <summary>
        /// Each of these one-line setters returns early on an ordinally equal value before calling
        /// SetAndRaisePropertyChangedIfDifferentValues.
        /// </summary>
        public string Phone { get => phone; set { if (string.Equals(phone, value, StringComparison.Ordinal)) return; SetAndRaisePropertyChangedIfDifferentValues(ref phone, value); OnPropertyChanged(nameof(Phone));} }

        public string Email { get => email; set { if (string.Equals(email, value, StringComparison.Ordinal)) return; SetAndRaisePropertyChangedIfDifferentValues(ref email, value); OnPropertyChanged(nameof(Email)); } }
        
        public string Password { get => password; set { if (string.Equals(password, value, StringComparison.Ordinal)) return; SetAndRaisePropertyChangedIfDifferentValues(ref password, value); OnPropertyChanged(nameof(Password)); } }

        public string Username { get => username; set { if (string.Equals(username, value, StringComparison.Ordinal)) return; SetAndRaisePropertyChangedIfDifferentValues(ref username, value); OnPropertyChanged(nameof(Username)); } }
        
        public bool IsInvalidEmail
        {
            get => isInvalidEmail;
            set
            {
                if (isInvalidEmail == value)
                    return;

                isInvalidEmail = value;
                OnPropertyChanged(nameof(IsInvalidEmail));
            }
        }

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

        /// <summary>
        /// The =&gt; body builds a new AsyncCommand on every read, so two reads return different
        /// instances; NewLogInCommand below behaves the same way.
        /// </summary>
        public ICommand LogInCommand => new AsyncCommand(LogInAsync);

        public string LoginButtonText
        {
            get => loginButtonText;
            set
            {
                if (string.Equals(loginButtonText, value, StringComparison.Ordinal)) return;
                loginButtonText = value;
                OnPropertyChanged(nameof(LoginButtonText));
                // Also raised under the field's lowercase name, so a binding using that spelling
                // is notified as well.
                OnPropertyChanged("loginButtonText");
            }
        }

        async Task LogInAsync()
        {
        }

        public System.Windows.Input.ICommand NewLogInCommand => new AsyncCommand(LogIn);

        async Task LogIn()
        {
            // The page is locked and relabelled before the empty check. Both branches below
            // restore "Request OTP", IsBusy and IsEnabled before their alert or navigation.
            this.IsBusy = true;
            this.IsEnabled = false;
            LoginButtonText = "Requesting OTP...";

            // Null, empty or whitespace-only input stops here, so no request is sent for it.
            if (string.IsNullOrWhiteSpace(Username))
            {
                LoginButtonText = "Request OTP";
                this.IsBusy = false;
                this.IsEnabled = true;
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Login", "Log in option cannot be empty.", "Ok");
                return;
            }

            // Item1 of the returned pair is the success flag, and Item2 is the text shown in the
            // failure alert.
            var result = await AuthenticationService.OtpLogInRequestAsync(Username);

            if (result.Item1)
            {
                // The button is restored before the view moves to the OTP page, since a wrong code
                // returns to this page.
                LoginButtonText = "Request OTP";
                this.IsBusy = false;
                this.IsEnabled = true;
                await Shell.Current.GoToAsync($"LoginOtpPage");
                return;
            }
            else
            {

                LoginButtonText = "Request OTP";
                this.IsBusy = false;
                this.IsEnabled = true;

                // The alert shows the service's own message as-is rather than a fixed text.
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Login", result.Item2, "Ok");
                return;
            }
        }
    }
}
