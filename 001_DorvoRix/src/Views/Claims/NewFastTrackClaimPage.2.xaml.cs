using DorvoRix.ViewModels.Claims;
using Xamarin.Forms;

namespace DorvoRix.Views.Claims
{
    public partial class NewFastTrackClaimPage : ContentPage
    {
        public NewFastTrackClaimPage()
        {
            InitializeComponent();

            // The page creates its own view model, so no navigation parameters reach it through
            // the binding context.
            BindingContext = new NewFastTrackClaimPageViewModel();
        }
    }
}
