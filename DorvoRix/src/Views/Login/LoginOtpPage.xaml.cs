/*
 * Declares a Xamarin.Forms content page whose XAML layout is compiled ahead of time.
 */
namespace DorvoRix.Views.Login {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginOtpPage : ContentPage {
        
        public LoginOtpPage() {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
