/*
 * View model for a drivers-license screen that lists the signed-in user's licenses and submits new
 * license images for scanning. The user id is read from the "UserId" preference, defaulting to 0,
 * and is passed to the user service both for fetching the list and for each scan upload. A camera
 * capture (TakePhoto) or a file path (ProcessLicensePhoto) is read into bytes, Base64-encoded and
 * sent through AddDriversLicenseScan. The outcome is published through four bound flags plus
 * ScanResults. goToDocumentHome returns the flags to the capturing state and reloads the list.
 * Tapping a list item serializes that license into the route of the detail page.
 */
#region

using DorvoRix.Extensions;
using DorvoRix.Features.Api.ApiGateway;
using DorvoRix.Features.Api.Users;
using DorvoRix.Features.Logging;
using DorvoRix.Framework;
using DorvoRix.Helpers;
using DorvoRix.Models.DTOs;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

#endregion

namespace DorvoRix.ViewModels.Profile {
    public class DriversLicenseScanViewModel : BaseViewModel {
        #region Private Members
        /// <summary>
        /// Resolved through DependencyService on every read, with a new ApiGatewayService built
        /// whenever no implementation is registered.
        /// </summary>
        public IApiGatewayService _apiGateWayService => DependencyService.Get<IApiGatewayService>() ?? new ApiGatewayService();
        private string licenseBase64Image;
        private int userId;
        /// <summary>
        /// The scan methods pass their own local image type, 1 for a camera capture and 2 for a
        /// file path, rather than this field.
        /// </summary>
        private int imageType;
        private string licenseIcon;
        private string scanResults;
        private string successIcon;
        private string errorIcon;
        private ObservableCollection<DriversLicenseDTO> licences;
        #endregion

        #region Commands

        private Command _loadLicensesCommand;

        public Command LoadLicensesCommand {
            get => _loadLicensesCommand;
            set {
                // Each property setter follows this pattern: an equal value returns early, so
                // PropertyChanged fires only on a real change.
                if (Equals(_loadLicensesCommand, value))
                    return;
                _loadLicensesCommand = value;
                OnPropertyChanged(nameof(LoadLicensesCommand));
            }
        }

        #endregion

        #region Public Members
        /// <summary>
        /// Resolved once when the view model is constructed, unlike the service properties below,
        /// which are resolved again on every access.
        /// </summary>
        private readonly IMessageService _messageService =
            DependencyService.Get<IMessageService>() ?? new MessageService();
        /// <summary>
        /// Unlike its neighbours this has no fallback, so it yields whatever DependencyService
        /// returns.
        /// </summary>
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();
        public IUserService _userService => DependencyService.Get<IUserService>() ?? new UserService();
        /// <summary>
        /// Together these flags drive the view. Capturing is the idle state, scanning covers an
        /// upload in progress, and success or error shows a finished scan.
        /// </summary>
        private bool isScanning = false;
        private bool isSuccess = false;
        private bool isError = false;
        private bool isCapturing = false;
        #endregion

        #region Constructor adn Lifecycle Method
        /// <summary>
        /// Starts in the capturing state, wires the commands and then starts LoadLicenses without
        /// awaiting it, so Licenses may be filled after the constructor has returned.
        /// </summary>
        public DriversLicenseScanViewModel() {
            SuccessIcon = "Checked.png";
            ErrorIcon = "Error.png";
            IsScanning = false;
            IsError = false;
            IsSuccess = false;
            IsCapturing = true;
            LicenseIcon = "iconDriversCard.png";
            ScanImageTappedCommand = new Command(GoToPhotoScanPage);
            // The item-tap handler receives the list's tapped-event arguments as its parameter and
            // opens the detail page for the tapped license.
            ScanCustomImageTappedCommand = new Command(GoToLicenseDetails);
            OnGoBackToDocHome = new Command(goToDocumentHome);
            licenseBase64Image = null;
            userId = 0;
            imageType = 0;
            // Gives bindings a non-null empty collection until the first fetch replaces it.
            Licenses = new ObservableCollection<DriversLicenseDTO>();
            LoadLicenses();
        }

        #region Properties

        public string SuccessIcon {
            get { return successIcon; }
            set {
                // An ordinal comparison, so null equals null and differences in case count as
                // changes.
                if (string.Equals(successIcon, value, StringComparison.Ordinal))
                    return;
                successIcon = value;
                OnPropertyChanged(nameof(SuccessIcon));
            }
        }

        public string ErrorIcon {
            get { return errorIcon; }
            set {
                if (string.Equals(errorIcon, value, StringComparison.Ordinal))
                    return;
                errorIcon = value;
                OnPropertyChanged(nameof(ErrorIcon));
            }
        }

        public bool IsSuccess {
            get { return isSuccess; }
            set {
                if (isSuccess == value)
                    return;
                isSuccess = value;
                OnPropertyChanged(nameof(IsSuccess));
            }
        }

        public bool IsError {
            get { return isError; }
            set {
                if (isError == value)
                    return;
                isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }

        public bool IsCapturing {
            get { return isCapturing; }
            set {
                if (isCapturing == value)
                    return;
                isCapturing = value;
                OnPropertyChanged(nameof(IsCapturing));
            }
        }

        public bool IsScanning {
            get { return isScanning; }
            set {
                if (isScanning == value)
                    return;
                isScanning = value;
                OnPropertyChanged(nameof(IsScanning));
            }
        }

        public string ScanResults {
            get { return scanResults; }
            set {
                if (string.Equals(scanResults, value, StringComparison.Ordinal))
                    return;
                scanResults = value;
                OnPropertyChanged(nameof(ScanResults));
            }
        }

        public string LicenseBase64Image {
            get => licenseBase64Image;
            set {
                if (string.Equals(licenseBase64Image, value, StringComparison.Ordinal))
                    return;
                licenseBase64Image = value;
                OnPropertyChanged(nameof(LicenseBase64Image));
            }
        }

        public int UserID {
            get => userId;
            set {
                if (userId == value)
                    return;
                userId = value;
                OnPropertyChanged(nameof(UserID));
            }
        }

        public int ImageType {
            get => imageType;
            set {
                if (imageType == value)
                    return;
                imageType = value;
                OnPropertyChanged(nameof(ImageType));
            }
        }

        public string LicenseIcon {
            get => licenseIcon;
            set {
                if (string.Equals(licenseIcon, value, StringComparison.Ordinal))
                    return;
                licenseIcon = value;
                OnPropertyChanged(nameof(LicenseIcon));
            }
        }

        public ObservableCollection<DriversLicenseDTO> Licenses {
            get => licences;
            set {
                // Uses reference equality, and each load builds a new collection, so every
                // successful load raises PropertyChanged.
                if (Equals(Licenses, value))
                    return;
                licences = value;
                OnPropertyChanged(nameof(Licenses));
            }
        }

        private ICommand scanImageTappedCommand;

        public ICommand ScanImageTappedCommand {
            get => scanImageTappedCommand;
            set {
                if (Equals(scanImageTappedCommand, value))
                    return;
                scanImageTappedCommand = value;
                OnPropertyChanged(nameof(ScanImageTappedCommand));
            }
        }

        private ICommand scanCustomImageTappedCommand;

        public ICommand ScanCustomImageTappedCommand {
            get => scanCustomImageTappedCommand;
            set {
                if (Equals(scanCustomImageTappedCommand, value))
                    return;
                scanCustomImageTappedCommand = value;
                OnPropertyChanged(nameof(ScanCustomImageTappedCommand));
            }
        }

        private ICommand onGoBackToDocHome;

        public ICommand OnGoBackToDocHome {
            get => onGoBackToDocHome;
            set {
                if (Equals(onGoBackToDocHome, value))
                    return;
                onGoBackToDocHome = value;
                OnPropertyChanged(nameof(OnGoBackToDocHome));
            }
        }

        private ICommand licenseSelectedCommand;

        public ICommand LicenseSelectedCommand {
            get => licenseSelectedCommand;
            set {
                if (Equals(licenseSelectedCommand, value))
                    return;
                licenseSelectedCommand = value;
                OnPropertyChanged(nameof(LicenseSelectedCommand));
            }
        }

        #endregion
        /// <summary>
        /// LoadLicenses is async void, so the base task is returned without waiting for the fetch
        /// to finish.
        /// </summary>
        public override Task LoadAsync() {
            LoadLicenses();
            return base.LoadAsync();
        }
        /// <summary>
        /// IsBusy stays true while the fetch runs. Any exception is swallowed, which leaves the
        /// previous Licenses in place, and the finally block always clears IsBusy.
        /// </summary>
        private async void LoadLicenses() {
            IsBusy = true;
            try {
                Licenses = await GetDriversLicenses();
                return;
            }
            catch (Exception ex) {
                return;
            }
            finally {
                IsBusy = false;
            }
        }
        private async Task<ObservableCollection<DriversLicenseDTO>> GetDriversLicenses() {
            // A missing preference yields 0, and that 0 is still sent to the service.
            int userId = Preferences.Get("UserId", 0);

            // A null result throws at the loop below, and LoadLicenses catches that exception.
            var licensesList = await _userService.GetDriverLicenses(userId, 0);
            // Items are copied into a fresh collection that is assigned in one step, so the view
            // sees a single Licenses change rather than one event per item.
            ObservableCollection<DriversLicenseDTO> licenses = new ObservableCollection<DriversLicenseDTO>();

            foreach (var license in licensesList.DriverLcenses) {
                licenses.Add(license);
                
            }

            return licenses;
        }
        /// <summary>
        /// Resets the flags to the capturing state, the same values the constructor sets, and then
        /// refetches the list.
        /// </summary>
        private void goToDocumentHome() {
            IsScanning = false;
            IsError = false;
            IsSuccess = false;
            IsCapturing = true;

            LoadLicenses();
        }
        private async void GoToDocumentScanPage(object obj) {
            await Shell.Current.GoToAsync("DocumentScanPage");
        }
        /// <summary>
        /// A parameter that is not the tapped-event arguments, or a tapped item that is not a
        /// DriversLicenseDTO, makes this return without navigating.
        /// </summary>
        private async void GoToLicenseDetails(object obj) {
            var item = obj as Syncfusion.ListView.XForms.ItemTappedEventArgs;
            var licenseModel = item?.ItemData as DriversLicenseDTO;

            if (licenseModel == null)
                return;

            // The JSON is escaped so that its characters cannot break the query string. For
            // example, {"a":1} becomes %7B%22a%22%3A1%7D, and the receiving page must unescape it
            // before deserializing.
            string jsonStr = await Task.Run(() => 
                         Uri.EscapeDataString(JsonConvert.SerializeObject(licenseModel))
                );

            await Shell.Current.GoToAsync($"DriversLicenseDetailPage?Content={jsonStr}");
        }
        /// <summary>
        /// Ignores the command parameter.
        /// </summary>
        private void GoToPhotoScanPage(object obj) {
            TakePhoto();
        }
        private async void TakePhoto() {
            // On devices without capture support only a message is shown, and the flags are left
            // unchanged.
            if (!MediaPicker.IsCaptureSupported) {
                await _messageService.ShowAsync("No Camera", "Media Capture is not supported on this device.");
                return;
            }

            try {
                // A failed capture, such as a denied camera permission, lands in the outer catch,
                // and every await here resumes on the UI thread that the bound properties need.
                var file = await MediaPicker.CapturePhotoAsync(new MediaPickerOptions {
                    Title = "Please take a photo of your Drivers License."
                });

                // A null result, which MediaPicker returns when the user cancels, is reported as
                // an error with the text "File is null".
                if (file != null) {

                    // Switches the view to scanning before the file IO and upload begin.
                    IsScanning = true;
                    IsCapturing = false;

                    try {
                        Stream stream = await file.OpenReadAsync();

                        var fileResultPath = string.Empty;

                        // When the stream is null or Stream.Null, fileResultPath stays empty, so
                        // ReadAllBytes below throws and the inner catch shows the error.
                        if (stream != null && !(stream == Stream.Null)) {
                            // The copy is named after the picked file, and FileMode.CreateNew
                            // throws if a file with that name already exists in the cache, which
                            // also ends in the inner catch.
                            var tempFile = Path.Combine(FileSystem.CacheDirectory, file?.FileName);

                            using (var fileStream = new FileStream(tempFile, FileMode.CreateNew)) {
                                await stream.CopyToAsync(fileStream);
                                await stream.FlushAsync();
                            }

                            fileResultPath = tempFile;

                            await stream.DisposeAsync();
                        }

                        // The whole image is held in memory, and Base64 grows it by a third: a
                        // 3,000,000-byte photo becomes a 4,000,000-character string.
                        byte[] ImageData = System.IO.File.ReadAllBytes(fileResultPath);

                        int userId = Preferences.Get("UserId", 0);
                        // This camera path sends 1, while ProcessLicensePhoto sends 2.
                        int imageType = 1;

                        string base64Image = System.Convert.ToBase64String(ImageData);

                        var response = await _userService.AddDriversLicenseScan(userId, imageType, base64Image);

                        // A non-null response always shows its Message, and IsSuccessful selects
                        // between the success and error flags. A null response gets a fixed
                        // failure text instead.
                        if (response != null) {
                            IsScanning = false;
                            ScanResults = response.Message;

                            if (response.IsSuccessful) {
                                IsError = false;
                                IsSuccess = true;
                                IsCapturing = false;
                            }
                            else {
                                IsScanning = false;
                                IsError = true;
                                IsSuccess = false;
                                IsCapturing = false;
                            }
                        }
                        else {
                            IsScanning = false;
                            ScanResults = "Scan unsuccessfull";
                            IsError = true;
                            IsSuccess = false;
                            IsCapturing = false;
                        }
                    }
                    catch (Exception ex) {
                        // The full exception text, stack trace included, is also placed in
                        // ScanResults, where the view can display it.
                        Console.WriteLine("File Exception : " + ex.ToString());
                        ScanResults = "File Exception : " + ex.ToString();
                        IsScanning = false;
                        IsError = true;
                        IsSuccess = false;
                        IsCapturing = false;
                    }
                }
                else {
                    IsScanning = false;
                    ScanResults = "File is null";
                    IsError = true;
                    IsSuccess = false;
                    IsCapturing = false;
                }
            }
            catch (Exception ex) {
                // Reached by failures from the capture call itself. Only IsScanning is reset here,
                // so the other flags keep their current values.
                Console.WriteLine("EEEEException : " + ex.ToString());
                scanResults = ex.ToString();
                IsScanning = false;
            }

        }
        /// <summary>
        /// Public entry point for an image already on disk. It follows the same upload and flag
        /// flow as TakePhoto but copies nothing first, and as async void it reports only through
        /// the bound properties.
        /// </summary>
        public async void ProcessLicensePhoto(string filePath) {

            try {
                // A null or empty path skips all work and leaves the flags untouched. A
                // whitespace-only path passes the first test, fails in ReadAllBytes and reaches
                // the inner catch.
                if (!string.IsNullOrEmpty(filePath) || !string.IsNullOrWhiteSpace(filePath)) {
                    IsScanning = true;
                    IsCapturing = false;

                    try {
                        byte[] ImageData = System.IO.File.ReadAllBytes(filePath);

                        int userId = Preferences.Get("UserId", 0);
                        int imageType = 2;

                        string base64Image = System.Convert.ToBase64String(ImageData);
                        var scanResponse = await _userService.AddDriversLicenseScan(userId, imageType, base64Image);

                        if (scanResponse != null) {
                            IsScanning = false;
                            ScanResults = scanResponse.Message;

                            // IsScanning was already cleared above, so the two branches only
                            // choose between success and error.
                            if (scanResponse.IsSuccessful) {
                                IsError = false;
                                IsSuccess = true;
                                IsCapturing = false;
                            }
                            else {
                                IsError = true;
                                IsSuccess = false;
                                IsCapturing = false;
                            }
                        }
                        else {
                            IsScanning = false;
                            ScanResults = "Scan unsuccessfull";
                            IsError = true;
                            IsSuccess = false;
                            IsCapturing = false;
                        }
                    }
                    catch (Exception ex) {
                        Console.WriteLine("EEEEException : " + ex.ToString());
                        // IsSuccess is not touched here, so it keeps whatever value an earlier
                        // scan left.
                        ScanResults = ex.ToString();
                        IsScanning = false;
                        IsError = true;
                        IsCapturing = false;
                    }
                }


            }
            catch (Exception ex) {
                // Sets the backing field directly, so no change notification is raised for
                // ScanResults from this branch.
                Console.WriteLine("EEEEException : " + ex.ToString());
                scanResults = ex.ToString();
                IsScanning = false;
                IsCapturing = false;
            }

        }
        #endregion
    }
}
