/*
 * Code-behind for a Xamarin.Forms page whose whole layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DorvoRix.ViewModels.Menus;

namespace DorvoRix.Views.Menus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileMenuPage : ContentPage
    {

        public ProfileMenuPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
