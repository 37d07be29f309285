/*
 * Code-behind for a XAML content page whose markup is compiled at build time; it adds no logic of
 * its own.
 */
using DorvoRix.Helpers;
using DorvoRix.Services;
using DorvoRix.ViewModels.Menus;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Menus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreMenuPage : ContentPage
    {
        public MoreMenuPage()
        {
            // Builds the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
