/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time and whose members the
 * linker keeps.
 */
using DorvoRix.ViewModels.Claims;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimPage : ContentPage
    {
        public ClaimPage()
        {
            // Builds the XAML-declared layout, so named controls exist only after this call.
            InitializeComponent();
        }
    }
}
