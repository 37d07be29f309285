/*
 * Xamarin.Forms page whose content comes entirely from its XAML, compiled at build time; the
 * code-behind adds no behaviour.
 */
using DorvoRix.ViewModels.Menus;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Menus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TwentyFourHourMenuPage : ContentPage
    {
        public TwentyFourHourMenuPage()
        {
            // Builds the controls declared in the XAML; named elements are null until this call.
            InitializeComponent();
        }
    }
}
