using System;
using System.IO;
using DorvoRix.ViewModels.Profile;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    /// <summary>
    /// Scans one document picture through DocumentScanPageViewModel and shows the result.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentScanPage : ContentPage
    {
        private readonly DocumentScanPageViewModel _viewModel;

        public DocumentScanPage()
        {
            InitializeComponent();
            BindingContext = _viewModel = new DocumentScanPageViewModel();
        }

        /// <summary>
        /// Takes a picture and hands it to the view model; a cancelled capture does nothing. The
        /// handler is async void, so every exception is caught here.
        /// </summary>
        private async void CaptureButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                var photo = await MediaPicker.CapturePhotoAsync();
                if (photo == null)
                    return;

                byte[] imageData;
                using (var stream = await photo.OpenReadAsync())
                using (var memory = new MemoryStream())
                {
                    await stream.CopyToAsync(memory);
                    imageData = memory.ToArray();
                }

                await _viewModel.Handle_OnScanResultAsync(ImageSource.FromStream(() => new MemoryStream(imageData)), imageData);
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                await DisplayAlert("FeatureNotSupportedException", fnsEx.Message, "OK");
            }
            catch (PermissionException pEx)
            {
                await DisplayAlert("PermissionException", pEx.Message, "OK");
            }
            catch (Exception ex)
            {
                await DisplayAlert("CapturePhotoAsync THREW", ex.Message, "OK");
            }
        }
    }
}
