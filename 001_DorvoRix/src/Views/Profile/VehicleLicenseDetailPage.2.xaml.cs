namespace DorvoRix.Views.Profile
{
    using DorvoRix.Models.DTOs;
    using DorvoRix.ViewModels.Profile;
    using FFImageLoading.Forms;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Defines the <see cref="VehicleLicenseDetailPage" /> 
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleLicenseDetailPage : ContentPage
    {
        private CachedImage VehiclessImage;

        public VehicleLicenseDetailPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Bindings resolve against whatever BindingContext is set later; until then the image and
        /// labels stay empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.VehiclessImage = new CachedImage();
            this.VehiclessImage.SetBinding(CachedImage.SourceProperty, nameof(VehicleLicenseDetailPageViewModel.HeaderImagePath));

            var details = new StackLayout
            {
                Children =
                {
                    this.VehiclessImage,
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
            // Builds paths such as "License.VinNumber", resolved against the page's
            // BindingContext, so that context must expose a License property.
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
