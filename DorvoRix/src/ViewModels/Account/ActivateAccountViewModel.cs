/*
 * Backs the account activation screen. It exposes the phone, one-time code, new password and
 * confirm password fields for binding, along with a logo path, logo size and FSP number taken from
 * app settings at construction. Each setter returns early on an equal value and otherwise raises a
 * change notification, so the view updates only on real changes. The cancel command sends Shell
 * back to the login route.
 */
using System;
using DorvoRix.Framework;
using DorvoRix.Models.Users;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using static System.Convert;

namespace DorvoRix.ViewModels.Account
{
    [Preserve(AllMembers = true)]
    public class ActivateAccountViewModel :BaseViewModel
    {
        /// <summary>
        /// Resolved from DependencyService when the view model is built.
        /// </summary>
        readonly IMessageService _messageService;
        #region fields

        private string newPassword;
        private string confirmPassword;
        private string imagePath;
        private string otp;
        private string phone;
        private Command submitCommand;
        private Command cancelActivationCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Reads the logo and FSP settings once; later changes to the settings are not picked up
        /// unless these properties are set again.
        /// </summary>
        public ActivateAccountViewModel()
        {
            _messageService = DependencyService.Get<IMessageService>();

            SubmitCommand = new Command(SubmitClicked);
            CancelActivationCommand = new Command(CancelClicked);

            // Joined by plain concatenation: base B and setting logo.svg give Blogo.svg, with no
            // separator added.
            ImagePath = App.BaseImageUrl +AppSettingsManager.Settings["LogoFullColourSVG"];
            FspNumber= AppSettingsManager.Settings["FSPNumber"];

            string width = AppSettingsManager.Settings["LogoWidth"];
            string height = AppSettingsManager.Settings["LogoHeight"];

            LogoImageWidth = ToDouble(width);
            LogoImageHeight = ToDouble(height);
        }

        #endregion

        #region command
        /// <summary>
        /// Setters skip an identical command instance, so bindings are not refreshed needlessly.
        /// </summary>
        public Command SubmitCommand
        {
            get => submitCommand;
            set
            {
                if (Equals(submitCommand, value))
                    return;

                submitCommand = value;
                OnPropertyChanged(nameof(SubmitCommand));
            }
        }
        public Command CancelActivationCommand
        {
            get => cancelActivationCommand;
            set
            {
                if (Equals(cancelActivationCommand, value))
                    return;

                cancelActivationCommand = value;
                OnPropertyChanged(nameof(CancelActivationCommand));
            }
        }
        #endregion 
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                if (imagePath == value)
                    return;
                imagePath = value;
                OnPropertyChanged(nameof(ImagePath));
            }
        }

        #region properties

        /// <summary>
        /// Equal values return early; otherwise the field is updated through
        /// SetAndRaisePropertyChangedIfDifferentValues and a change for Phone is raised.
        /// </summary>
        public string Phone
        {
            get => phone;
            set
            {
                if (Equals(phone, value))
                    return;
                this.SetAndRaisePropertyChangedIfDifferentValues(ref phone, value, nameof(Phone));
                OnPropertyChanged("Phone");
            }
        }
        public string Otp
        {
            get => otp;
            set
            {
                if (Equals(otp, value))
                    return;
                this.SetAndRaisePropertyChangedIfDifferentValues(ref otp, value, nameof(Otp));
                OnPropertyChanged("Otp");
            }
        }
        /// <summary>
        /// Held as plain strings for binding; these setters do not compare NewPassword with
        /// ConfirmPassword.
        /// </summary>
        public string NewPassword
        {
            get { return newPassword; }
            set
            {
                if (newPassword == value)
                    return;
                newPassword = value;
                OnPropertyChanged("NewPassword");
            }
        }

        public string ConfirmPassword
        {
            get { return confirmPassword; }
            set
            {
                if (confirmPassword == value)
                    return;
                confirmPassword = value;
                OnPropertyChanged("ConfirmPassword");
            }
        }
        private string fspNumber;
        /// <summary>
        /// Filled from the FSPNumber setting in the constructor.
        /// </summary>
        public string FspNumber
        {
            get { return fspNumber; }

            set
            {
                if (Equals(fspNumber, value))
                    return;
                fspNumber = value;
                OnPropertyChanged(nameof(FspNumber));
            }
        }

        private double logoImageWidth;
        /// <summary>
        /// The equality check compares doubles exactly, so only an identical value is skipped.
        /// </summary>
        public double LogoImageWidth
        {
            get { return logoImageWidth; }
            set
            {
                if (logoImageWidth == value)
                    return;
                logoImageWidth = value;
                OnPropertyChanged(nameof(LogoImageWidth));
            }
        }

        private double logoImageHeight;
        public double LogoImageHeight
        {
            get { return logoImageHeight; }
            set
            {
                if (logoImageHeight == value)
                    return;
                logoImageHeight = value;
                OnPropertyChanged("LogoImageHeight");
            }
        }

        #endregion

        #region methods

        async void SubmitClicked(object obj)
        {  
            
        }
        /// <summary>
        /// Navigates with an absolute Shell route, which replaces the current navigation stack with
        /// the login page rather than pushing onto it.
        /// </summary>
        async void CancelClicked(object obj)
        {
            await Shell.Current.GoToAsync("//LoginPage");
        }

  #endregion

    }
}
