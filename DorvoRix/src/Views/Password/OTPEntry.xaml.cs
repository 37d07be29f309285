/*
 * Reusable content view whose children are built from its paired XAML when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Password
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OTPEntry : ContentView
    {
        public OTPEntry()
        {
            InitializeComponent();
        }
    }
}
