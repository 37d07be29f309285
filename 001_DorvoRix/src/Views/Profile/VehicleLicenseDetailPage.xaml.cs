using CSharp.OperationResult;
using DorvoRix.Models;
using DorvoRix.Views.Common;
using Xamarin.Forms;
using DorvoRix.Common;
using DorvoRix.EntityModels;
using DorvoRix.RestServices;
using Plugin.XSnack;
using DorvoRix.ViewModels.Profile;

namespace DorvoRix.Views.Profile
{
    public partial class VehicleLicenseDetailPage : ContentPage
    {
        public VehicleLicenseDetailPage()
        {
            // Builds the XAML-declared elements that inherit the binding context set below.
            InitializeComponent();

            // Each page instance gets its own view model, which the XAML bindings read from.
            BindingContext = new VehicleLicenseDetailPageViewModel();
        }
    }
}
