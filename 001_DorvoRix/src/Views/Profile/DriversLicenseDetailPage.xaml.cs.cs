using DorvoRix.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DriversLicenseDetailPage : ContentPage
    {
        public DriversLicenseDetailPage()
        {
            InitializeComponent();
            // Each page instance builds its own view model, so none is shared.
            BindingContext = new DriversLicenseDetailPageViewModel();
        }
    }
}
