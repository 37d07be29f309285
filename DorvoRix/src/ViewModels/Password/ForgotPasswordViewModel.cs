/*
 * Backs the forgot-password page with commands that open account activation, go back to login, or
 * send a reset. The constructor makes each command once and fills the logo path and FSP number
 * from app settings. All public properties are set through setters that raise a change only when
 * the new value differs, so the page's bindings refresh once per real change.
 */
using System;
using DorvoRix.Framework;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Password
{
    /// <summary>
    /// Drives the forgot-password page: account activation, sending a reset, and going back to
    /// login.
    /// </summary>
    [Preserve( AllMembers = true )]
    public class ForgotPasswordViewModel : PasswordViewModel
    {
        private readonly IMessageService _messageService;
        private Command _sendCommand;
        private Command _activateCommand;
        private Command _cancelActivationCommand;

        public ForgotPasswordViewModel()
        {
            _messageService = DependencyService.Get<IMessageService>();
            ActivateCommand = new Command( ActivateClicked );
            SendCommand = new Command( SendClicked );
            CancelActivationCommand = new Command( CancelClicked );
            // The logo URL is the base image URL joined directly to the setting value, so any path
            // separator must already be part of one of those two strings.
            ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["LogoFullColourSVG"];
            // Throws KeyNotFoundException at construction if the setting is missing, assuming a
            // dictionary lookup.
            FspNumber = AppSettingsManager.Settings["FSPNumber"];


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
                // An ordinal comparison means a value differing only in case or culture still
                // counts as a change and raises the event, while an identical string is skipped.
                if ( string.Equals( imagePath, value, StringComparison.Ordinal ) ) return;
                imagePath = value;
                OnPropertyChanged(nameof(ImagePath));
            }
        }
        string fspNumber;
        public string FspNumber
        {
            get
            {
                return  fspNumber;
            }
            set
            {
                if ( string.Equals( fspNumber, value, StringComparison.Ordinal ) ) return;
                fspNumber = value;
                OnPropertyChanged(nameof(FspNumber) );
            }
        }
        public Command SendCommand
        {
            get => _sendCommand;
            set
            {
                // Equals on a Command compares references unless overridden, so assigning the same
                // instance again raises no change and bound buttons keep their current command.
                if ( Equals( _sendCommand, value ) ) return;
                _sendCommand = value;
                OnPropertyChanged( nameof( SendCommand ) );
            }
        }
        public Command ActivateCommand
        {
            get => _activateCommand;
            set
            {
                if ( Equals( _activateCommand, value ) ) return;
                _activateCommand = value;
                OnPropertyChanged( nameof( ActivateCommand ) );
            }
        }

        public Command CancelActivationCommand
        {
            get => _cancelActivationCommand;
            set
            {
                if ( Equals( _cancelActivationCommand, value ) ) return;
                _cancelActivationCommand = value;
                OnPropertyChanged( nameof( CancelActivationCommand ) );
            }
        }               
        /// <summary>
        /// Currently a no-op.
        /// </summary>
        private async void SendClicked( object obj )
        {
        }
        private async void ActivateClicked( object obj )
        {

            // A relative route, so the activation page is pushed on top of this one and back
            // returns here.
            await Shell.Current.GoToAsync( nameof(Views.Account.ActivateAccountPage)) ;
        }
        private async void CancelClicked( object obj )
        {
            // The "//" prefix makes an absolute route, so Shell switches to the login page instead
            // of pushing it, and back does not return here.
            await Shell.Current.GoToAsync( "//LoginPage" );
        }
    }
}
