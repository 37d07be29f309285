/*
 * A Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms.Xaml;

using Xamarin.Forms;

namespace DorvoRix.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MobileEntry : ContentView
    {
        public MobileEntry()
        {
            // Builds the XAML-declared children; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
