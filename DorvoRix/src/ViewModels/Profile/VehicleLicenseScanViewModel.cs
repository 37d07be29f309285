/*
 * View model for a vehicle license screen. It loads the signed-in user's licenses into a bound
 * collection and opens a detail page when a license is tapped. It also sends a license image to
 * the user service as a base64 scan; the image either comes from the camera or is given as a file
 * path. The flags IsScanning, IsCapturing, IsSuccess and IsError are the view state that the
 * methods share: a scan sets IsScanning and clears IsCapturing, then the service response or an
 * exception picks success or error and fills ScanResults. Going back to document home puts the
 * flags back into capture mode and reloads the list. Every service call takes the user id from
 * Preferences under "UserId", which falls back to 0 when nothing is stored.
 */
using DorvoRix.Features.Api.Users;
using DorvoRix.Features.Logging;
using DorvoRix.Framework;
using DorvoRix.Models.DTOs;
using DorvoRix.ViewModels;
using DorvoRix.ViewModels.Profile;
using DorvoRix.Views.Profile;
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorvoRix.ViewModels.Profile
{
    public class VehicleLicenseScanViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for LicenseBase64Image. The constructor sets it to null, and nothing else
        /// in this class writes to it.
        /// </summary>
        private string licenseBase64Image;
        /// <summary>
        /// Backing fields for UserID and ImageType. TakePhoto and ProcessLicensePhoto declare
        /// locals with these same names, so values set through the properties are not used by the
        /// uploads.
        /// </summary>
        private int userId;
        private int imageType;
        private string licenseIcon;
        private Command loadLicensesCommand;
        public Command LoadLicensesCommand
        {
            get
            {
                return loadLicensesCommand;
            }
            set
            {
                if (object.Equals(loadLicensesCommand, value))
                {
                    return;
                }
                loadLicensesCommand = value;
                OnPropertyChanged(nameof(LoadLicensesCommand));
            }
        }
        /// <summary>
        /// Resolved again on every read, with no fallback, so it is null when no ILoggingService is
        /// registered.
        /// </summary>
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();
        /// <summary>
        /// Calls DependencyService.Get on every access, and builds a fresh UserService each time
        /// when none is registered.
        /// </summary>
        public IUserService _userService => DependencyService.Get<IUserService>() ?? new UserService();

        /// <summary>
        /// Resolved once when the view model is constructed, with the same fallback to a new
        /// instance.
        /// </summary>
        private readonly IMessageService _messageService = DependencyService.Get<IMessageService>() ?? new MessageService();
        /// <summary>
        /// Starts in capture mode with no result flags set, wires the commands, and then starts the
        /// first list load without waiting for it.
        /// </summary>
        public VehicleLicenseScanViewModel()
        {
            SuccessIcon = "Checked.png";
            ErrorIcon = "Error.png";
            IsScanning = false;
            IsError = false;
            IsSuccess = false;
            IsCapturing = true;
            LicenseIcon = "iconDriversCard.png";
            ScanImageTappedCommand = new Command(GoToPhotoScanPage);
            OnGoBackToDocHome = new Command(goToDocumentHome);
            licenseBase64Image = null;
            userId = 0;
            imageType = 0;
            ScanCustomImageTappedCommand = new Command(GoToLicenseDetails);
            Licenses = new ObservableCollection<VehicleLicenseDTO>();
            // LoadLicenses is async void, so the constructor returns before the list arrives, and
            // Licenses fills in later through change notification.
            LoadLicenses();
            
        }
        /// <summary>
        /// Bound to ScanCustomImageTappedCommand and expects the Syncfusion list's tap arguments. A
        /// tapped item that is not a VehicleLicenseDTO ends the method with no navigation.
        /// </summary>
        private async void GoToLicenseDetails(object obj)
        {
            var item = obj as Syncfusion.ListView.XForms.ItemTappedEventArgs;
            var licenseModel = item.ItemData as VehicleLicenseDTO;
            if (licenseModel == null)
            {
                return;
            }

            // Serialization runs off the UI thread. EscapeDataString percent-encodes the JSON so
            // it fits in a query parameter, for example {"Id":1} becomes %7B%22Id%22%3A1%7D.
            var jsonStr = await Task.Run(() => Uri.EscapeDataString(JsonConvert.SerializeObject(licenseModel)));
            // The detail route gets the whole license as its Content query value.
            await Shell.Current.GoToAsync($"VehicleLicenseDetailPage?Content={jsonStr}");
        }
        #region Properties
        string successIcon;
        public string SuccessIcon
        {
            get
            {
                return successIcon;
            }
            set
            {
                // Each setter compares with the current value first and raises PropertyChanged
                // only on a real change. Strings are compared ordinally.
                if (string.Equals(successIcon, value, StringComparison.Ordinal))
                {
                    return;
                }
                successIcon = value;
                OnPropertyChanged(nameof(SuccessIcon));
            }
        }
        string errorIcon;
        public string ErrorIcon
        {
            get
            {
                return errorIcon;
            }
            set
            {
                if (string.Equals(errorIcon, value, StringComparison.Ordinal))
                {
                    return;
                }
                errorIcon = value;
                OnPropertyChanged(nameof(ErrorIcon));
            }
        }
        bool isSuccess = false;
        public bool IsSuccess
        {
            get
            {
                return isSuccess;
            }
            set
            {
                if (isSuccess == value)
                {
                    return;
                }
                isSuccess = value;
                OnPropertyChanged(nameof(IsSuccess));
            }
        }
        bool isError = false;
        public bool IsError
        {
            get
            {
                return isError;
            }
            set
            {
                if (isError == value)
                {
                    return;
                }
                isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }
        bool isCapturing = false;
        /// <summary>
        /// The constructor and goToDocumentHome set this to true. Both scan paths clear it once
        /// work begins.
        /// </summary>
        public bool IsCapturing
        {
            get
            {
                return isCapturing;
            }
            set
            {
                if (isCapturing == value)
                {
                    return;
                }
                isCapturing = value;
                OnPropertyChanged(nameof(IsCapturing));
            }
        }
        bool isScanning = false;
        public bool IsScanning
        {
            get
            {
                return isScanning;
            }
            set
            {
                if (isScanning == value)
                {
                    return;
                }
                isScanning = value;
                OnPropertyChanged(nameof(IsScanning));
            }
        }
        /// <summary>
        /// Holds the server message, a fixed failure text, or full exception text, depending on how
        /// the last scan ended.
        /// </summary>
        string scanResults;
        public string ScanResults
        {
            get
            {
                return scanResults;
            }
            set
            {
                if (string.Equals(scanResults, value, StringComparison.Ordinal))
                {
                    return;
                }
                scanResults = value;
                OnPropertyChanged(nameof(ScanResults));
            }
        }
        public string LicenseBase64Image
        {
            get
            {
                return licenseBase64Image;
            }
            set
            {
                if (string.Equals(licenseBase64Image, value, StringComparison.Ordinal))
                {
                    return;
                }
                licenseBase64Image = value;
                OnPropertyChanged(nameof(LicenseBase64Image));
            }
        }
        public int UserID
        {
            get
            {
                return userId;
            }
            set
            {
                if (userId == value)
                {
                    return;
                }
                userId = value;
                OnPropertyChanged(nameof(UserID));
            }
        }

        public int ImageType
        {
            get
            {
                return imageType;
            }
            set
            {
                if (imageType == value)
                {
                    return;
                }
                imageType = value;
                OnPropertyChanged(nameof(ImageType));
            }
        }

        public string LicenseIcon
        {
            get
            {
                return licenseIcon;
            }
            set
            {
                if (string.Equals(licenseIcon, value, StringComparison.Ordinal))
                {
                    return;
                }
                licenseIcon = value;
                OnPropertyChanged(nameof(LicenseIcon));
            }
        }
        ObservableCollection<VehicleLicenseDTO> licences;
        public ObservableCollection<VehicleLicenseDTO> Licenses
        {
            get
            {
                return licences;
            }
            set
            {
                // Collections compare by reference, so each load assigns a new collection and
                // always raises the change.
                if (object.Equals(Licenses, value))
                {
                    return;
                }
                licences = value;
                OnPropertyChanged(nameof(Licenses));
            }
        }
        private ICommand scanImageTappedCommand;
        public ICommand ScanImageTappedCommand
        {
            get
            {
                return scanImageTappedCommand;
            }
            set
            {
                if (object.Equals(scanImageTappedCommand, value))
                {
                    return;
                }
                scanImageTappedCommand = value;
                OnPropertyChanged(nameof(ScanImageTappedCommand));
            }
        }
        private ICommand scanCustomImageTappedCommand;
        public ICommand ScanCustomImageTappedCommand
        {
            get
            {
                return scanCustomImageTappedCommand;
            }
            set
            {
                if (object.Equals(scanCustomImageTappedCommand, value))
                {
                    return;
                }
                scanCustomImageTappedCommand = value;
                OnPropertyChanged(nameof(ScanCustomImageTappedCommand));
            }
        }
        private ICommand onGoBackToDocHome;
        public ICommand OnGoBackToDocHome
        {
            get
            {
                return onGoBackToDocHome;
            }
            set
            {
                if (object.Equals(onGoBackToDocHome, value))
                {
                    return;
                }
                onGoBackToDocHome = value;
                OnPropertyChanged(nameof(OnGoBackToDocHome));
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Starts LoadLicenses without awaiting it, so the returned base task can finish before the
        /// list has loaded.
        /// </summary>
        public override Task LoadAsync()
        {
            LoadLicenses();
            return base.LoadAsync();
        }
        /// <summary>
        /// Keeps IsBusy true for the whole fetch. Any failure, whether from the service or a null
        /// list, is swallowed, and the earlier Licenses stay in place.
        /// </summary>
        async void LoadLicenses()
        {
            IsBusy = true;
            try
            {
                Licenses = await GetVehicleLicenses();
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }
        private async Task<ObservableCollection<VehicleLicenseDTO>> GetVehicleLicenses()
        {
            // With no stored preference this sends user id 0 to the service.
            int userId = Preferences.Get("UserId", 0);

            // dependantId is always 0 here, so only the user's own licenses are requested.
            VehicleLicensesList licensesList = await _userService.GetVehicleLicenses(userId: userId, dependantId: 0);

            ObservableCollection<VehicleLicenseDTO> licenses = new ObservableCollection<VehicleLicenseDTO>();
            // If the response or its VehicleLicenses is null, this loop throws, and the catch in
            // LoadLicenses handles it.
            foreach (var license in licensesList.VehicleLicenses)
            {
                licenses.Add(license);
            }
            return licenses;
        }

        /// <summary>
        /// Bound to OnGoBackToDocHome. It clears the scan outcome, returns to capture mode, and
        /// refreshes the list so a newly scanned license can appear.
        /// </summary>
        private void goToDocumentHome()
        {
            IsScanning = false;
            IsError = false;
            IsSuccess = false;
            IsCapturing = true;
            LoadLicenses();
        }
        private async void GoToDocumentScanPage(object obj)
        {
            await Shell.Current.GoToAsync("DocumentScanPage");
        }
        /// <summary>
        /// Bound to ScanImageTappedCommand. It ignores the parameter and starts TakePhoto without
        /// waiting for it.
        /// </summary>
        private void GoToPhotoScanPage(object obj)
        {
            TakePhoto();
        }
        /// <summary>
        /// Captures a photo, copies it into the app cache, base64-encodes it and uploads it. Each
        /// outcome ends with IsScanning false and one result flag set.
        /// </summary>
        private async void TakePhoto()
        {
            // Shows a message and returns before any flag changes when the device has no camera
            // capture.
            if (!MediaPicker.IsCaptureSupported)
            {
                await _messageService.ShowAsync("No Camera", "Media Capture is not supported on this device.");
                return;
            }
            try
            {
                // A failed capture, such as a denied camera permission, lands in the outer catch,
                // and every await here resumes on the UI thread that the bound properties need.
                FileResult photo = await MediaPicker.CapturePhotoAsync(
                    new MediaPickerOptions
                    {
                        Title = "Please take a photo"
                    });
                // A null result, as from a cancelled capture, is reported as an error with a fixed
                // message.
                if (photo != null)
                {
                    IsScanning = true; IsCapturing = false;
                    try
                    {
                        var stream = await photo.OpenReadAsync();
                        var fileResultPath = string.Empty;
                        // When the stream is null or Stream.Null, fileResultPath stays empty.
                        // ReadAllBytes then throws on the empty path, and the inner catch shows
                        // the error state.
                        if (stream != default && !ReferenceEquals(stream, Stream.Null))
                        {
                            // The copy keeps the photo's own file name in the cache directory.
                            // CreateNew throws if a file with that name already exists, which also
                            // ends in the inner catch.
                            string newFile = Path.Combine(FileSystem.CacheDirectory, photo?.FileName);
                            using (FileStream fs = new FileStream(newFile, FileMode.CreateNew))
                            {
                                await stream.CopyToAsync(fs);
                                await stream.FlushAsync();
                            }
                            fileResultPath = newFile;
                            await stream.DisposeAsync();
                        }
                        // The whole image is held in memory and encoded. Base64 grows it by a
                        // third, so a 3 MB photo becomes a 4 MB string.
                        byte[] ImageData = File.ReadAllBytes(fileResultPath);
                        int userId = Preferences.Get("UserId", 0);
                        // The literal 2 is sent as the image type, and these locals hide the
                        // fields behind UserID and ImageType.
                        int imageType = 2;
                        string base64Image = Convert.ToBase64String(ImageData);
                        CommonResponse response = await _userService.AddVehicleLicenseScan(userId: userId, imageType, base64Image);
                        // A null response gets a fixed failure text instead of a server message.
                        if (response != null)
                        {
                            IsScanning = false;
                            // The server message is shown on success and on failure.
                            ScanResults = response.Message;
                            // IsSuccessful alone decides between the success and error states.
                            if (response.IsSuccessful)
                            {
                                IsError = false;
                                IsSuccess = true;
                                IsCapturing = false;
                            }
                            else
                            {
                                IsScanning = false;
                                IsError = true;
                                IsSuccess = false;
                                IsCapturing = false;
                            }
                        }
                        else
                        {
                            IsScanning = false;
                            ScanResults = "Scan unsuccessfull";
                            IsError = true;
                            IsSuccess = false;
                            IsCapturing = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The full exception text goes to the console and also into ScanResults,
                        // so the view shows it as it is.
                        Console.WriteLine("File Exception : " + ex.ToString());
                        ScanResults = "File Exception : " + ex.ToString();
                        IsScanning = false;
                        IsError = true;
                        IsSuccess = false;
                        IsCapturing = false;
                    }
                }
                else
                {
                    IsScanning = false;
                    ScanResults = "File is null";
                    IsError = true;
                    IsSuccess = false;
                    IsCapturing = false;
                }
            }
            catch (Exception ex)
            {
                // Only IsScanning is reset here. For example, an exception from CapturePhotoAsync
                // leaves IsCapturing true and both result flags unchanged.
                Console.WriteLine("EEEEException : " + ex.ToString());
                ScanResults = ex.ToString();
                IsScanning = false;
            }
        }
        /// <summary>
        /// Public entry for an image already on disk. It runs the same upload as TakePhoto without
        /// copying the file, and the caller does not wait for it.
        /// </summary>
        public async void ProcessLicensePhoto(string filePath)
        {
            try
            {
                // Because of the OR, a whitespace path such as "   " still passes. Only null or ""
                // is skipped, and then no flags change at all.
                if (!string.IsNullOrEmpty(filePath) || !string.IsNullOrWhiteSpace(filePath))
                {
                    IsScanning = true; IsCapturing = false;
                    try
                    {
                        // The path is read directly. A missing or unreadable file throws here and
                        // takes the inner catch, which leaves IsSuccess at its earlier value.
                        byte[] ImageData = File.ReadAllBytes(filePath);
                        int userId = Preferences.Get("UserId", 0);
                        int imageType = 2;
                        string base64Image = Convert.ToBase64String(ImageData);

                        CommonResponse scanResponse = await _userService.AddVehicleLicenseScan(userId: userId, imageType, base64Image);
                        if (scanResponse != null)
                        {
                            IsScanning = false;
                            ScanResults = scanResponse.Message;
                            if (scanResponse.IsSuccessful)
                            {
                                IsError = false;
                                IsSuccess = true;
                                IsCapturing = false;
                            }
                            else
                            {
                                IsError = true;
                                IsSuccess = false;
                                IsCapturing = false;
                            }
                        }
                        else
                        {
                            IsScanning = false;
                            ScanResults = "Scan unsuccessfull";
                            IsError = true;
                            IsSuccess = false;
                            IsCapturing = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("EEEEException : " + ex.ToString());
                        ScanResults = ex.ToString();
                        IsScanning = false;
                        IsError = true;
                        IsCapturing = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("EEEEException : " + ex.ToString());
                ScanResults = ex.ToString();
                IsScanning = false;
                IsCapturing = false;
            }
        }
        #endregion
    }
}
