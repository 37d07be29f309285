/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML, with members kept
 * from linker removal.
 */
using DorvoRix.ViewModels.Claims;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelfServiceOTPPage : ContentPage
    {
        public SelfServiceOTPPage()
        {
            // Builds the controls declared in the page's XAML; named elements exist only after
            // this call.
            InitializeComponent();
        }
    }
}
