/*
 * Holds the bindable state and commands for the settings page. The constructor reads the header
 * image path and app version from AppSettingsManager and turns the keep-me-logged-in switch on. It
 * then creates nine commands, each bound once to its private handler. Of these, the logout handler
 * navigates to the LoginPage route through Shell.
 */
using System;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Essentials;


namespace DorvoRix.ViewModels.Settings
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class SettingViewModel : BaseViewModel
    {
        private bool isKeepMeloggedInOn;
        /// <summary>
        /// Bound to the keep-me-logged-in switch. The constructor turns it on, and the equality
        /// check raises a change only when the value actually flips.
        /// </summary>
        public bool IsKeepMeloggedInOn
        {
            get => isKeepMeloggedInOn;
            set
            {
                if (isKeepMeloggedInOn == value)
                    return;

                isKeepMeloggedInOn = value;
                OnPropertyChanged();
            }
        }

        private string headerImagePath;
        /// <summary>
        /// Built in the constructor the same way as on the dependant page: base image URL followed
        /// by the configured file name.
        /// </summary>
        public string HeaderImagePath
        {
            get => headerImagePath;
            set
            {
                if (String.Equals(headerImagePath, value, StringComparison.Ordinal)) return;

                headerImagePath = value;
                OnPropertyChanged(nameof(HeaderImagePath));
            }
        }

        private string appVersion;

        /// <summary>
        /// Taken from the "AppVersion" entry in AppSettingsManager, so the page shows whatever text
        /// that setting holds.
        /// </summary>
        public string AppVersion
        {
            get => appVersion;
            set
            {
                if (String.Equals(appVersion, value, StringComparison.Ordinal)) return;

                appVersion = value;
                OnPropertyChanged(nameof(AppVersion));
            }
        }

        public SettingViewModel()
        {
            // The backing field starts false, so setting true here goes through the setter and
            // raises a change notification.
            IsKeepMeloggedInOn = true;
            HeaderImagePath = $"{App.BaseImageUrl}{AppSettingsManager.Settings["HeaderBackgroundVisualElement"]}";
            AppVersion = AppSettingsManager.Settings["AppVersion"];

            //Comand
            BackButtonCommand = new Command(BackButtonClicked);
            // Each command is created once, in the constructor, and wraps the matching private
            // handler below. The property setters raise a change only when a different instance is
            // assigned.
            EditProfileCommand = new Command(EditProfileClicked);
            ChangePasswordCommand = new Command(ChangePasswordClicked);
            LinkAccountCommand = new Command(LinkAccountClicked);
            HelpCommand = new Command(HelpClicked);
            TermsCommand = new Command(TermsServiceClicked);
            PolicyCommand = new Command(PrivacyPolicyClicked);
            FAQCommand = new Command(FAQClicked);
            LogoutCommand = new Command(LogoutClicked);
        }

        private Command backButtonCommand;
        public Command BackButtonCommand
        {
            get => backButtonCommand;
            set
            {
                if (Equals(backButtonCommand, value)) return;
                backButtonCommand = value;
                OnPropertyChanged(nameof(BackButtonCommand));
            }
        }

        private Command editProfileCommand;
        public Command EditProfileCommand
        {
            get => editProfileCommand;
            set
            {
                if (Equals(editProfileCommand, value)) return;
                editProfileCommand = value;
                OnPropertyChanged(nameof(EditProfileCommand));
            }
        }

        private Command changePasswordCommand;
        public Command ChangePasswordCommand
        {
            get => changePasswordCommand;
            set
            {
                if (Equals(changePasswordCommand, value)) return;
                changePasswordCommand = value;
                OnPropertyChanged(nameof(ChangePasswordCommand));
            }
        }

        private Command linkAccountCommand;
        public Command LinkAccountCommand
        {
            get => linkAccountCommand;
            set
            {
                if (Equals(linkAccountCommand, value)) return;
                linkAccountCommand = value;
                OnPropertyChanged(nameof(LinkAccountCommand));
            }
        }

        private Command helpCommand;
        public Command HelpCommand
        {
            get => helpCommand;
            set
            {
                if (Equals(helpCommand, value)) return;
                helpCommand = value;
                OnPropertyChanged(nameof(HelpCommand));
            }
        }

        private Command termsCommand;
        public Command TermsCommand
        {
            get => termsCommand;
            set
            {
                if (Equals(termsCommand, value)) return;
                termsCommand = value;
                OnPropertyChanged(nameof(TermsCommand));
            }
        }

        private Command policyCommand;
        public Command PolicyCommand
        {
            get => policyCommand;
            set
            {
                if (Equals(policyCommand, value)) return;
                policyCommand = value;
                OnPropertyChanged(nameof(PolicyCommand));
            }
        }

        private Command faqCommand;
        public Command FAQCommand
        {
            get => faqCommand;
            set
            {
                if (Equals(faqCommand, value)) return;
                faqCommand = value;
                OnPropertyChanged(nameof(FAQCommand));
            }
        }

        private Command logoutCommand;
        public Command LogoutCommand
        {
            get => logoutCommand;
            set
            {
                if (Equals(logoutCommand, value)) return;
                logoutCommand = value;
                OnPropertyChanged(nameof(LogoutCommand));
            }
        }

        //Actions
        private async void LogoutClicked(object obj)
        {
            // Logout only navigates to the LoginPage route. The shown code does not touch the
            // keep-logged-in flag or preferences.
            await Shell.Current.GoToAsync("LoginPage");

        }

        private void BackButtonClicked(object obj)
        {
        }

        private void EditProfileClicked(object obj)
        {
        }

        private void ChangePasswordClicked(object obj)
        {
        }

        private void LinkAccountClicked(object obj)
        {
        }

        private void TermsServiceClicked(object obj)
        {
        }

        private void PrivacyPolicyClicked(object obj)
        {
        }

        private void FAQClicked(object obj)
        {
        }

        private void HelpClicked(object obj)
        {
        }
    }
}
