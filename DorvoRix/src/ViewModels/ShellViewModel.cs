/*
 * Exposes a HasClaims flag for shell bindings, copied once from DefaultSettings.HasFastTrackClaims
 * at construction; a later settings change shows up only if HasClaims is set again, which raises
 * PropertyChanged.
 */
using DorvoRix.Features.Settings;
using DorvoRix.Framework;
using Xamarin.Forms;

namespace DorvoRix.ViewModels
{
    public class ShellViewModel : BaseViewModel
    {
        bool _hasClaims;
        public ShellViewModel()
        {
            HasClaims = DefaultSettings.HasFastTrackClaims;
        }
       
        public bool HasClaims
        {
            get { return _hasClaims; }
            set
            {
                if (_hasClaims == value)
                    return;
                _hasClaims = value; 

                OnPropertyChanged("HasClaims");
                
            }
        }
    }
}
