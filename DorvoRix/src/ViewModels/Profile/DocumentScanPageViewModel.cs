/*
 * Lets the user capture a document image, sends it as base64 JSON to the server's driver's licence
 * scan endpoint, and shows the result. The page binds to the boolean flags, the icons and
 * ScanResults, and each setter raises a change notification only when the value actually changes.
 * The constructor starts the page in the capturing state. Handle_OnScanResultAsync then switches
 * to scanning for the duration of the request and ends in either the success or the error state,
 * with the server message or the exception text in ScanResults.
 */
using DorvoRix.Extensions;
using DorvoRix.Features.Api.Policy;
using DorvoRix.Features.Api.Claims;
using DorvoRix.Features.Api.Tests;
using DorvoRix.Features.Api.Users;
using DorvoRix.Framework;
using DorvoRix.Helpers;
using DorvoRix.Models;
using DorvoRix.Models.DTOs;
using DorvoRix.Services;
using DorvoRix.Views;
using Newtonsoft.Json;
using Syncfusion.DataSource.Extensions;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Profile
{
    [Preserve(AllMembers = true)]
    public class DocumentScanPageViewModel : BaseViewModel
    {
        private readonly IMessageService _messageService;
        /// <summary>
        /// Each read calls DependencyService.Get again. When no implementation is registered, every
        /// read builds a new concrete service, so no state carries over between reads.
        /// </summary>
        public IPolicyService _policyService => DependencyService.Get<IPolicyService>() ?? new PolicyService();
        public IClaimService _claimService => DependencyService.Get<IClaimService>() ?? new ClaimService();
        public ITestService _testService => DependencyService.Get<ITestService>() ?? new TestService();
        public IFtcService _ftcService => DependencyService.Get<IFtcService>() ?? new FtcService();
        public IUserService _userService => DependencyService.Get<IUserService>() ?? new UserService();

        private ICommand onBarcodeScannedCommand;
        private ICommand onGoBackToDocHome;
        private string successIcon;
        private string errorIcon;

        public ICommand OnBarcodeScannedCommand
        {
            get => onBarcodeScannedCommand;
            set
            {
                // Equals compares command instances, so assigning the same command again skips the
                // notification.
                if (Equals(onBarcodeScannedCommand, value)) return;

                onBarcodeScannedCommand = value;
                OnPropertyChanged(nameof(OnBarcodeScannedCommand));
            }
        }

        public ICommand OnGoBackToDocHome
        {
            get => onGoBackToDocHome;
            set
            {
                if (Equals(onGoBackToDocHome, value)) return;

                onGoBackToDocHome = value;
                OnPropertyChanged(nameof(OnGoBackToDocHome));
            }
        }

        public string SuccessIcon
        {
            get
            {
                return successIcon;
            }

            set
            {
                // The comparison is ordinal and case-sensitive, so changing only the casing of an
                // icon name still counts as a change and notifies.
                if (string.Equals(successIcon, value, StringComparison.Ordinal))
                {
                    return;
                }

                successIcon = value;
                OnPropertyChanged(nameof(SuccessIcon));
            }
        }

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

        /// <summary>
        /// Together these flags describe the page state: capturing, then scanning, then success or
        /// error. The page reads them through the bindable properties below.
        /// </summary>
        private bool isScanning = false;
        private bool isSuccess = false;
        private bool isError = false;
        private bool isCapturing = false;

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

        private string scanResults;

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

        private bool showDark;

        public bool ShowDark
        {
            get
            {
                return showDark;
            }

            set
            {
                if (showDark == value)
                {
                    return;
                }

                showDark = value;
                OnPropertyChanged(nameof(ShowDark));
            }
        }



        /// <summary>
        /// Wires the back command and sets the icon file names. It then sets the flags so that only
        /// IsCapturing is true, which is the state the page opens in.
        /// </summary>
        public DocumentScanPageViewModel()
        {
            OnGoBackToDocHome = new Command(goToDocumentHome);
            SuccessIcon = "Checked.png";
            ErrorIcon = "Error.png";
            IsScanning = false;
            IsError = false;
            IsSuccess = false;
            IsCapturing = true;
            ScanResults += ScanResults;
        }

        /// <summary>
        /// This is async void because a Command action returns nothing. The ".." route pops one
        /// level in the Shell navigation stack.
        /// </summary>
        private async void goToDocumentHome()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// IsScanning is set and IsCapturing cleared before any work starts, so the page shows
        /// progress during the request. If imageData is null, Convert.ToBase64String throws
        /// ArgumentNullException, and the catch block below turns that into the error state.
        /// </summary>
        public async Task Handle_OnScanResultAsync(ImageSource image, byte[] imageData)
        {
            IsScanning = true;
            IsCapturing = false;
            Console.WriteLine("################################");
            Console.WriteLine("################################");

            try
            {
                // 0 is the fallback when no user id is stored.
                var userId = Preferences.Get("UserId", 0);




                int imageType = 1;
                String base64Image = Convert.ToBase64String(imageData);

                Console.WriteLine("USERID" + userId);

                var client = new HttpClient();
                var url = App.BaseUrl + "/api/DocumentScan/DriversLicense";

                // Newtonsoft serializes the anonymous object using the member names as JSON keys,
                // so the body has exactly base64Image, imageType and userId.
                var data = new StringContent(JsonConvert.SerializeObject(new { base64Image, imageType, userId }));



                // StringContent defaults to text/plain, so the media type is replaced to mark the
                // body as JSON.
                data.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                // PostAsync only throws for transport failures, which land in the catch block. A
                // non-success status code still returns a response, so its body is read and
                // deserialized below.
                var response = await client.PostAsync(url, data);

                if (response != null)


                {
                    var jsonString = await response.Content.ReadAsStringAsync();
                    // An invalid JSON body makes DeserializeObject throw. An empty body yields
                    // null, and reading resObj.IsSuccessful then throws. Both cases end in the
                    // catch block.
                    var resObj = JsonConvert.DeserializeObject<CommonResponse>(jsonString);

                    Console.WriteLine("RRRRRRRRR");
                    Console.WriteLine(resObj.IsSuccessful);
                    Console.WriteLine(resObj.Message);


                    IsScanning = false;

                    // The server message is shown whichever way IsSuccessful turns out, so the
                    // page text comes from the server in both states.
                    ScanResults = resObj.Message;
                    if (resObj.IsSuccessful)
                    {
                        IsError = false;
                        IsSuccess = true;
                        IsCapturing = false;
                    }
                    else
                    {

                        // The error state is chosen purely from the server's IsSuccessful flag and
                        // not from the HTTP status code.
                        IsError = true;
                        IsSuccess = false;
                        IsCapturing = false;

                    }

                }

            }

            catch (Exception ex)
            {

                Console.WriteLine("EEEEException : "+ex.ToString());
                // The full exception text, including the stack trace, becomes the visible result.
                // IsCapturing is already false from the start of the method, and IsSuccess is left
                // as it was.
                ScanResults = ex.ToString();
                IsScanning = false;
                IsError = true;

            }
        }

    }
}
