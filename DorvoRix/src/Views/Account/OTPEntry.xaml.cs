/*
 * Content view whose layout is loaded from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OTPEntry : ContentView
    {
        public OTPEntry()
        {
            // Builds the XAML-declared child controls.
            InitializeComponent();
        }
    }
}
