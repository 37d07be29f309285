using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Login
{
    /// <summary>
    /// Login: the member enters a mobile, e-mail or ID number and asks for a one-time code.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            // Builds the XAML tree, creating the view model and the keyword entry.
            InitializeComponent();
        }
    }
}
