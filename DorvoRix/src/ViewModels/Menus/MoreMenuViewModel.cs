/*
 * View model for a menu page that shows a header image and offers four actions. Three actions push
 * relative Shell routes onto the navigation stack. Logout first asks for confirmation through the
 * message service, and only on a true answer wipes stored preferences and jumps to the login
 * route. The constructor creates the commands, so they exist before any view binds to them.
 */
using System;
using System.Windows.Input;
using DorvoRix.Framework;
using Plugin.DeviceInfo;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Menus
{
    [Preserve(AllMembers = true)]
    public class MoreMenuViewModel : BaseViewModel
    {
        private readonly IMessageService _messageService;
        private string headerImagePath;

        public MoreMenuViewModel()
        {
            _messageService = DependencyService.Get<IMessageService>();
            // The header path is the image base URL joined directly to the configured entry.
            // Assigning it through the property raises PropertyChanged.
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            MenuItemAboutSelectedCommand = new Command(AboutUsClicked);
            MenuItemProductsSelectedCommand = new Command(ProductsClicked);
            MenuItemSettingsSelectedCommand = new Command(SettingsClicked);
            MenuItemLogoutSelectedCommand = new Command(LogoutClicked);
        }

        public ICommand MenuItemAboutSelectedCommand { get; set; }
        public ICommand MenuItemProductsSelectedCommand { get; set; }
        public ICommand MenuItemSettingsSelectedCommand { get; set; }
        public ICommand MenuItemLogoutSelectedCommand { get; set; }

        public string HeaderImagePath
        {
            get => headerImagePath;
            set
            {
                // Ordinal equality skips the change notification when the same path is assigned
                // again.
                if (string.Equals(headerImagePath, value, StringComparison.Ordinal))
                    return;
                headerImagePath = value;
                OnPropertyChanged();
            }
        }

        private async void AboutUsClicked(object obj)
        {
            await Shell.Current.GoToAsync("AboutPage");
        }
        
        private async void ProductsClicked(object obj)
        {
            await Shell.Current.GoToAsync("ProductsPage");
        }
        
        private async void SettingsClicked(object obj)
        {
            await Shell.Current.GoToAsync("SettingsPage");
        }
        
        private async void LogoutClicked(object obj)
        {
            var ans = await _messageService.ShowCancelAsync("Logout", "To use the panic you will be required to log in again!");
            if (ans)
            {
                // Preferences.Clear removes every stored key for the app, including values other
                // view models read, such as UserId and ClientProductList.
                Preferences.Clear();
                // The leading "//" makes this an absolute Shell route, which replaces the current
                // navigation stack instead of pushing onto it.
                await Shell.Current.GoToAsync($"//LoginPage");
            }
        }
    }
}
