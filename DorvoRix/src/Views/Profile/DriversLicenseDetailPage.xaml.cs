using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.Forms.Shapes;
using DorvoRix.ViewModels.Profile;
using DorvoRix.Models.DTOs;
using System.Net.Http;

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
