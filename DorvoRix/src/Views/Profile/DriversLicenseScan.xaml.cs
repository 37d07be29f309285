/*
 * Code-behind for a page that captures a driver's license photo. A button takes a picture with the
 * device camera and copies the file into the app cache. The cached file's path is then handed to
 * the view model, which the page also uses as its binding context. The back arrows either leave
 * the page through Shell navigation or run the view model's command to return to the capture
 * state.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using AutoMapper;
using DorvoRix.Controls;
using DorvoRix.ViewModels;
using DorvoRix.ViewModels.Profile;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DriversLicenseScan : ContentPage
    {
        /// <summary>
        /// The view model is also the BindingContext, so handler calls act on the same instance the
        /// XAML binds to.
        /// </summary>
        DriversLicenseScanViewModel _viewModel;
        readonly Func<object> imageOverlayProvider;


        public DriversLicenseScan()
        {
            InitializeComponent();


            BindingContext = _viewModel = new DriversLicenseScanViewModel();

            // The DependencyService lookup runs each time the delegate is invoked, not when the
            // page is built.
            imageOverlayProvider = () =>
            {
                return DependencyService.Get<IPhotoOverlay>().GetImageOverlay();
            };
        }

        async void TakePhoto_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {


                var photo = await MediaPicker.CapturePhotoAsync();
                // A cancelled capture gives null, and then the view model is not called.
                if (photo != null)
                {
                    string PhotoPath = await LoadPhotoAsync(photo);              
                    _viewModel.ProcessLicensePhoto(PhotoPath);

                }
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

       

        /// <summary>
        /// The header's back arrow leaves the scan page.
        /// </summary>
        async void BackButton_Tapped(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// The back arrow over the camera returns to the capture state and reloads the list.
        /// </summary>
        void BackFromCameraButton_Tapped(object sender, EventArgs e)
        {
            _viewModel.OnGoBackToDocHome.Execute(null);
        }

        /// <summary>
        /// The capture button takes the picture as TakePhoto_Clicked does.
        /// </summary>
        void CaptureBtn_OnClick(object sender, EventArgs e)
        {
            // The call is not awaited, and errors are reported inside TakePhoto_Clicked.
            TakePhoto_Clicked(sender, e);
        }

        async Task<string> LoadPhotoAsync(FileResult photo)
        {

            if (photo == null)
            {
                // TakePhoto_Clicked never reaches this, because it checks for null before calling.
                return "";
            }
            // save the file into local storage
            var newFile = Path.Combine(FileSystem.CacheDirectory, photo.FileName);
            using (var stream = await photo.OpenReadAsync())
            using (var newStream = File.OpenWrite(newFile))
                await stream.CopyToAsync(newStream);

            return newFile;
        }
    }
}
