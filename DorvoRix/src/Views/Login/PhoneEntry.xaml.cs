/*
 * Code-behind with no logic of its own; the constructor only loads the compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhoneEntry : ContentView
    {
        public PhoneEntry()
        {
            InitializeComponent();
        }
    }
}
