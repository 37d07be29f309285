/*
 * Holds email, phone and password text, plus two invalid-input flags, as bindable properties for a
 * password screen. Each setter ignores a value that is ordinally equal to the current one;
 * otherwise it stores the value and raises PropertyChanged. No member of this class sets the two
 * flags or inspects the values.
 */
using System;
using Syncfusion.ListView.XForms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Password
{
    /// <summary>
    /// Preserve(AllMembers = true) keeps every member through the Xamarin linker. This matters
    /// because bindings reach these properties only by reflection.
    /// </summary>
    [Preserve( AllMembers = true )]
    public class PasswordViewModel : BaseViewModel
    {
        string email;
        string phone;
        string password;

        bool isInvalidEmail;

        bool isInvalidPhone;
        public string Phone
        {
            get => phone;
            set
            {
                // The comparison is ordinal, so a change in letter case alone counts as a new
                // value and raises a change notification.
                if ( string.Equals( phone, value, StringComparison.Ordinal ) ) return;
                SetAndRaisePropertyChangedIfDifferentValues( ref phone, value );
                OnPropertyChanged( nameof( Phone ) );
            }
        }
        public string Email
        {
            get => email;
            set
            {
                if ( string.Equals( email, value, StringComparison.Ordinal ) ) return;
                SetAndRaisePropertyChangedIfDifferentValues( ref email, value );
                OnPropertyChanged( nameof( Email ) );
            }        }

        public string Password
        {
            get => password;
            set
            {
                if ( string.Equals( password, value, StringComparison.Ordinal ) ) return;
                SetAndRaisePropertyChangedIfDifferentValues( ref password, value );
                OnPropertyChanged( nameof( Password ) );
    }
        }

        public bool IsInvalidEmail
        {
            get => isInvalidEmail;
            set
            {
                // The flags are stored directly without the helper, and notification happens only
                // when the boolean actually flips.
                if ( isInvalidEmail == value )
                    return;
                isInvalidEmail = value;
                OnPropertyChanged( nameof( IsInvalidEmail ) );
            }
        }
        public bool IsInvalidPhone
        {
            get => isInvalidPhone;
            set
            {
                if ( isInvalidPhone == value )
                    return;
                isInvalidPhone = value;
                OnPropertyChanged( nameof( IsInvalidPhone ) );
            }
        }


    }
}
