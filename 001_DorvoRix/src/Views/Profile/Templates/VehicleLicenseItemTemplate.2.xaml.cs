using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleLicenseItemTemplate : ViewCell
    {
        /// <summary>
        /// Builds the XAML row; its labels bind SeriesName and LicenceNumber from BindingContext.
        /// </summary>
        public VehicleLicenseItemTemplate() => InitializeComponent();
    }
}
