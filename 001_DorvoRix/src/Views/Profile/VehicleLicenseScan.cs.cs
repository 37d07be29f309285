using DorvoRix.Controls;
using DorvoRix.ViewModels.Profile;
using SkiaSharp.Views.Forms;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using Syncfusion.SfBusyIndicator.XForms;
using SkiaSharp;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleLicenseScan : ContentPage
    {
        private VehicleLicenseScanViewModel _viewModel;
        private readonly Func<object> func = () =>
        {
            return DependencyService.Get<IPhotoOverlay>().GetImageOverlay();
        };

        public VehicleLicenseScan()
        {
            InitializeComponent();
            BindingContext = _viewModel = new VehicleLicenseScanViewModel();
        }

        /// <summary>
        /// The handler is async void, so every exception must be caught here, or it would escape to
        /// the UI thread with no caller to observe it.
        /// </summary>
        private async void TakePhoto_Clicked(object sender, EventArgs e)
        {
            try
            {
                var photo = await MediaPicker.CapturePhotoAsync();

                // CapturePhotoAsync returns null when the user cancels the camera, so nothing is
                // processed then.
                if (photo != null)
                {
                    // The path handed on is a copy in the app cache folder, so processing does not
                    // depend on where the platform left the capture.
                    string PhotoPath = await LoadPhotoAsync(photo);
                    _viewModel.ProcessLicensePhoto(PhotoPath);
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                await DisplayAlert("FeatureNotSupportedException", fnsEx.Message, "OK");
                // Feature not supported on device
            }
            catch (PermissionException pEx)
            {
                await DisplayAlert("PermissionException", pEx.Message, "OK");
                // Permissions not granted
            }
            catch (Exception ex)
            {
                await DisplayAlert("CapturePhotoAsync THREW", ex.Message, "OK");
            }
        }

        private async Task<string> LoadPhotoAsync(FileResult photo)
        {
            // A null photo yields an empty path, not an exception.
            if (photo == null)
            {
                return "";
            }

            // save the file into local storage
            var newFile = Path.Combine(FileSystem.CacheDirectory, photo.FileName);
            using (var stream = await photo.OpenReadAsync())
            using (var newStream = File.OpenWrite(newFile))
                await stream.CopyToAsync(newStream);

            string PhotoPath = newFile;

            return PhotoPath;
        }
    }
}
