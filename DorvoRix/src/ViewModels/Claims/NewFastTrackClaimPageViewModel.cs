/*
 * Offers two bindable commands, each of which sends Shell to one fast-track claim page: one for
 * windscreen claims and one for geyser claims.
 */
using Xamarin.Forms;

namespace DorvoRix.ViewModels.Claims
{
    public class NewFastTrackClaimPageViewModel : BaseViewModel
    {
        private Command _fastTrackWindscreenClaimCommand;
        private Command _fastTrackGeyserClaimCommand;

        public NewFastTrackClaimPageViewModel()
        {
            // The commands are created once here; the setters raise a change only when a different
            // Command instance is assigned.
            FastTrackWindscreenClaimCommand = new Command(FastTrackWindscreenClaimClicked);
            FastTrackGeyserClaimCommand = new Command(FastTrackGeyserClaimClicked);
        }

        public Command FastTrackWindscreenClaimCommand
        {
            get => _fastTrackWindscreenClaimCommand;
            set
            {
                if (Equals(_fastTrackWindscreenClaimCommand, value)) return;
                _fastTrackWindscreenClaimCommand = value;
                OnPropertyChanged();
            }
        }

        public Command FastTrackGeyserClaimCommand
        {
            get => _fastTrackGeyserClaimCommand;
            set
            {
                if (Equals(_fastTrackGeyserClaimCommand, value)) return;
                _fastTrackGeyserClaimCommand = value;
                OnPropertyChanged();
            }
        }

        private async void FastTrackWindscreenClaimClicked(object obj)
        {
            // The route string is the page class name, so it must match the route the page was
            // registered under with Shell.
            await Shell.Current.GoToAsync(nameof(Views.Claims.FastTrackWindscreenClaimPage));
        }


        private async void FastTrackGeyserClaimClicked(object obj)
        {
            // Navigates the same way to the geyser page, whose class name must match its Shell
            // route.
            await Shell.Current.GoToAsync(nameof(Views.Claims.FastTrackGeyserClaimPage));
        }
    }
}
