/*
 * Xamarin.Forms page code-behind whose constructor just builds the layout compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Password
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordPage : ContentPage
    {
        public ForgotPasswordPage()
        {
            // Creates the controls declared in XAML; it must run before any are used.
            InitializeComponent();
        }
	}
}
