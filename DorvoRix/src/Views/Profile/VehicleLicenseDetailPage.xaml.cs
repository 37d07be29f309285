/*
 * Builds the page in code: a scrolling stack with a cached header image and labels, each bound by
 * path to a property of the view model's License object.
 */
using DorvoRix.Models;
using Xamarin.Forms;
using DorvoRix.ViewModels.Profile;
using DorvoRix.Models.DTOs;
using FFImageLoading.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    public partial class VehicleLicenseDetailPage : ContentPage
    {
        public VehicleLicenseDetailPage()
        {
            InitializeComponent();

            // Bindings set earlier resolve once this context flows down to the child views.
            BindingContext = new VehicleLicenseDetailPageViewModel();
        }

        private CachedImage VehicleHeaderImage;


        private void InitializeComponent()
        {
            this.VehicleHeaderImage = new CachedImage();
            this.VehicleHeaderImage.SetBinding(CachedImage.SourceProperty, nameof(VehicleLicenseDetailPageViewModel.HeaderImagePath));

            var details = new StackLayout
            {
                Children =
                {
                    this.VehicleHeaderImage,
                    CreateBoundLabel(LicensePath(nameof(VehicleLicenseDTO.SeriesName))),
                    CreateBoundLabel(LicensePath(nameof(VehicleLicenseDTO.ControlNumber))),
                    CreateBoundLabel(LicensePath(nameof(VehicleLicenseDTO.LicenceNumber))),
                    CreateBoundLabel(LicensePath(nameof(VehicleLicenseDTO.RegisterNumber))),
                    CreateBoundLabel(LicensePath(nameof(VehicleLicenseDTO.VehicleDescription))),
                    CreateBoundLabel(LicensePath(nameof(VehicleLicenseDTO.SeriesName))),
                    CreateBoundLabel(LicensePath(nameof(VehicleLicenseDTO.VehicleColour))),
                    CreateBoundLabel(LicensePath(nameof(VehicleLicenseDTO.VinNumber))),
                    CreateBoundLabel(LicensePath(nameof(VehicleLicenseDTO.EngineNumber)))
                }
            };

            this.Content = new ScrollView { Content = details };
        }

        private static string LicensePath(string propertyName)
        {
            // For example, "VinNumber" yields "License.VinNumber".
            return nameof(VehicleLicenseDetailPageViewModel.License) + "." + propertyName;
        }

        private static Label CreateBoundLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
