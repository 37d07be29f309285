using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Home
{
    /// <summary>
    /// Home tab: the welcome text, the home visual and the three panic buttons of HomeViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            // Also creates the HomeViewModel set in XAML, so the button commands bind at once.
            InitializeComponent();
        }
    }
}
