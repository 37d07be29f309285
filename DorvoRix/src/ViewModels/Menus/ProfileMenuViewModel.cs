/*
 * View model for the profile menu. It exposes header and background image paths, a flag for
 * showing the policy entry, and commands that navigate to Shell routes. The header path and the
 * policy flag are set once in the constructor from app settings and DefaultSettings. The
 * background image keeps a bare file name and prefixes the base URL only when read. Each
 * navigation command pushes a relative route.
 */
using System;
using System.Windows.Input;
using DorvoRix.Features.Settings;
using DorvoRix.Framework;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Menus
{
    [Preserve(AllMembers = true)]
    public class ProfileMenuViewModel : BaseViewModel
    {
        private readonly IMessageService _messageService;
        private string headerImagePath;
        private string backgroundImage;
        private bool hasPolicyView;

        public ProfileMenuViewModel()
        {
             _messageService = DependencyService.Get<IMessageService>();
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            // Only the file name is stored here. The getter adds App.BaseImageUrl, so a binding
            // reads BaseImageUrl + "Sky-Image.png".
            BackgroundImage = "Sky-Image.png";

            MenuItemSelectedCommand = new Command(MenuItemClicked);
            MenuItemDetailsSelectedCommand = new Command(DetailsClicked);
            MenuItemPoliciesSelectedCommand = new Command(PoliciesClicked);
            MenuItemDriversLisenceSelectedCommand = new Command(DriversLicenseClicked);
            MenuItemVehicleLisenceSelectedCommand = new Command(VehicleLicenseClicked);
            // The flag is copied once at construction. A later change to
            // DefaultSettings.HasPolicyView does not reach this instance unless the property is
            // set again.
            HasPolicyView = DefaultSettings.HasPolicyView;
        }

        public bool HasPolicyView
        {
            get => hasPolicyView;
            set
            {
                // An unchanged value returns early, so bindings are not refreshed needlessly.
                if (hasPolicyView == value)
                    return;
                hasPolicyView = value;
                OnPropertyChanged();
            }
        }

        public string HeaderImagePath
        {
            get => headerImagePath;
            set
            {
                if (string.Equals(headerImagePath, value, StringComparison.Ordinal))
                    return;
                headerImagePath = value;
                OnPropertyChanged();
            }
        }
        
        public string BackgroundImage
        {
            // The base URL is added on every read rather than stored. The setter therefore
            // compares and stores bare names, while readers always see the full URL.
            get { return App.BaseImageUrl + backgroundImage;}
            set
            {
                // The comparison is against the stored bare name, not the prefixed value the
                // getter returns.
                if (string.Equals(backgroundImage, value, StringComparison.Ordinal))
                    return;
                backgroundImage = value;
                OnPropertyChanged();
            }
        }
        
        public ICommand MenuItemSelectedCommand { get; set; }
        public ICommand MenuItemDetailsSelectedCommand { get; set; }
        public ICommand MenuItemPoliciesSelectedCommand { get; set; }
        public ICommand MenuItemDriversLisenceSelectedCommand { get; set; }
        public ICommand MenuItemVehicleLisenceSelectedCommand { get; set; }

        private async void MenuItemClicked(object obj) { 
        }

        private async void DetailsClicked(object obj) {
            // Relative route, pushed onto the current Shell stack so back navigation returns to
            // this menu.
            await Shell.Current.GoToAsync($"ProfilePage");
        }
        
        private async void PoliciesClicked(object obj) {
            await Shell.Current.GoToAsync("PolicyPage");
        }
        
        private async void DriversLicenseClicked(object obj) {
            await Shell.Current.GoToAsync("DriversLicenseScan");
        }

        
        private async void VehicleLicenseClicked(object obj) {
            await Shell.Current.GoToAsync("VehicleLicenseScan");
        }
    }
}
