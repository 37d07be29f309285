/*
 * Backs a reset-password screen with bindable phone, one-time code, new-password and
 * confirm-password fields, a logo path and three commands. The constructor wires the commands to
 * their handlers and builds ImagePath from App.BaseImageUrl and the LogoFullColourSVG app setting.
 * The cancel command sends Shell to the login route.
 */
using System;
using DorvoRix.Framework;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Password
{
    [Preserve( AllMembers = true )]
    public class ResetPasswordViewModel : BaseViewModel
    {
        private readonly IMessageService _messageService;
        private string otp;
        private string phone;
        private Command _cancelResetCommand;
        private Command _submitCommand;
        private Command _signUpCommand;

        public ResetPasswordViewModel()
        {
            _messageService = DependencyService.Get<IMessageService>();
            SubmitCommand = new Command( SubmitClicked );

            SignUpCommand = new Command( SignUpClicked );

            CancelResetCommand = new Command( CancelClicked );

            // The path is fixed at construction. It is the image base URL followed directly by the
            // setting's value with no separator added, so any slash between them has to come from
            // one of the two strings.
            ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["LogoFullColourSVG"];

        }
        /// <summary>
        /// Each command property raises PropertyChanged when it is replaced, so a binding still
        /// follows a command that is swapped after construction.
        /// </summary>
        public Command CancelResetCommand
        {
            get => _cancelResetCommand;
            set
            {
                if ( Equals( _cancelResetCommand, value ) ) return;
                _cancelResetCommand = value;
                OnPropertyChanged( nameof( CancelResetCommand ) );
            }
        }
        public Command SubmitCommand
        {
            get => _submitCommand;
            set
            {
                if ( Equals( _submitCommand, value ) ) return;
                _submitCommand = value;
                OnPropertyChanged( nameof( SubmitCommand ) );
            }
        }

        public Command SignUpCommand
        {
            get => _signUpCommand;
            set
            {
                if ( Equals( _signUpCommand, value ) ) return;
                _signUpCommand = value;
                OnPropertyChanged( nameof( SignUpCommand ) );
            }
        }

        string imagePath;

        public string ImagePath
        {
            get
            {
                return  imagePath;
            }
            set
            {
                // Ordinal comparison, like the other string fields, so only an exact character
                // change triggers a notification.
                if ( string.Equals( imagePath, value, StringComparison.Ordinal ) ) return;
                imagePath = value;
                OnPropertyChanged(nameof(ImagePath) );
            }
        }
        public string Phone
        {
            get => phone;
            set
            {
                if ( string.Equals( phone, value, StringComparison.Ordinal ) ) return;
                SetAndRaisePropertyChangedIfDifferentValues( ref phone, value );
                OnPropertyChanged( nameof( Phone ) );
            }
        }
        public string Otp
        {
            get => otp;
            set
            {
                if ( string.Equals( otp, value, StringComparison.Ordinal ) ) return;
                SetAndRaisePropertyChangedIfDifferentValues( ref otp, value );
                OnPropertyChanged( nameof( Otp ) );
            }
        }

        string newPassword;
        public string NewPassword
        {
            get
            {
                return newPassword;
            }
            set
            {
                // In C#, string == is an ordinal comparison, so this check behaves the same as the
                // string.Equals checks on the other fields.
                if ( newPassword == value )
                    return;
                newPassword = value;
                OnPropertyChanged( nameof(NewPassword) );
            }
        }

        string confirmPassword;
        public string ConfirmPassword
        {
            get
            {
                return confirmPassword;
            }
            set
            {
                if ( confirmPassword == value )
                    return;
                confirmPassword = value;
                OnPropertyChanged( nameof(ConfirmPassword) );
            }
        }

        private async void SubmitClicked( object obj )
        {
        }

        private void SignUpClicked( object obj )
        {
        }

        private async void CancelClicked( object obj )
        {
            // The leading // makes this an absolute Shell route, so the login page replaces the
            // current navigation stack instead of being pushed on top of it.
            await Shell.Current.GoToAsync( "//LoginPage") ;
        }
    }
}
