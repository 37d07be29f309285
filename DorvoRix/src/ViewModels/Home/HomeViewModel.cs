/*
 * Backs the home screen. It builds banner and panic-button image URLs from settings, greets the
 * stored user name and wires three panic buttons. The constructor fills every bindable property
 * and blocks once to look up a product model, which the first button serializes into a query
 * parameter for the panic item page. The second and third buttons turn a configured number into a
 * tel: link and hand it to the platform app handler. They report an invalid number or an error
 * through the message service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using DorvoRix.Framework;
using DorvoRix.Models.Products;
using DorvoRix.Models.Home;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Newtonsoft.Json;
using DorvoRix.Features.Settings;
using System.Windows.Input;
using System.IdentityModel.Tokens.Jwt;
using ItemTappedEventArgs = Syncfusion.ListView.XForms.ItemTappedEventArgs;

namespace DorvoRix.ViewModels.Home
{
    public class HomeViewModel : BaseViewModel
    {
        private string _panicButtonImagePath;
        private string _panicButton2ImagePath;
        private string _panicButton3ImagePath;
        private string _memberName;
        private ProductModel _productModel;
        private ObservableCollection<RotatorModel> imageCollection;
        private Command _panicButtonCommand;
        private Command _panicButton2Command;
        private Command _panicButton3Command;

        public ICommand OpenPanicCommand { get; }

        public ICommand OpenPanicOptionsCommand { get; }

        /// <summary>
        /// Falls back to a local MessageService when DependencyService has no registered
        /// implementation, so the dial handlers have an alert service to call.
        /// </summary>
        private readonly IMessageService _messageService = DependencyService.Get<IMessageService>() ?? new MessageService();

        public HomeViewModel()
        {
            Title = "Home";
            // This command and OpenPanicOptionsCommand below navigate to the same relative
            // PanicPage route.
            OpenPanicCommand = new Command(async () => await Shell.Current.GoToAsync("PanicPage"));

            OpenPanicOptionsCommand = new Command(async () => await Shell.Current.GoToAsync("PanicPage"));
            // The base URL and each setting value are joined by plain concatenation with no
            // separator added, so each setting value must already hold whatever path joins it to
            // App.BaseImageUrl.
            PanicButtonImagePath = App.BaseImageUrl + AppSettingsManager.Settings["PanicButtonImage"];
            PanicButton2ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["PanicButton2Image"];
            PanicButton3ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["PanicButton3Image"];

            PanicButtonCommand = new Command(PanicButtonClicked);
            PanicButton2Command = new Command(PanicButton2Clicked);
            PanicButton3Command = new Command(PanicButton3Clicked);

            // Preferences.Get returns the empty default when no UserName was saved, which leaves
            // the greeting as "Welcome " with a trailing space.
            MemberName = "Welcome " + Preferences.Get("UserName", "");

            // Task.Run moves the async lookup onto the thread pool and .Result waits for it, so
            // the constructor finishes with _productModel already set. The field is written
            // directly, so no change notification is raised for Product here.
            _productModel = Task.Run(() => GetPanicProductModel()).Result;

            ImageCollection = new ObservableCollection<RotatorModel>();

            // The rotator gets a single item: the home visual URL, with the other two RotatorModel
            // arguments left null.
            ImageCollection.Add(new RotatorModel(App.BaseImageUrl + AppSettingsManager.Settings["HomeVisual"], null, null));

        }

        /// <summary>
        /// Like the other setters in this class, it returns early on an equal value, so
        /// PropertyChanged fires only on a real change.
        /// </summary>
        public ObservableCollection<RotatorModel> ImageCollection { get => imageCollection; set { if (Equals(imageCollection, value)) return; imageCollection = value; OnPropertyChanged(nameof(ImageCollection)); } }

        public Command PanicButtonCommand
        {
            get => _panicButtonCommand;
            set
            {
                if (Equals(_panicButtonCommand, value))
                    return;
                _panicButtonCommand = value;
                OnPropertyChanged(nameof(PanicButtonCommand));
            }
        }
        public Command PanicButton2Command
        {
            get => _panicButton2Command;
            set
            {
                if (Equals(_panicButton2Command, value))
                    return;
                _panicButton2Command = value;
                OnPropertyChanged(nameof(PanicButton2Command));
            }
        }
        public Command PanicButton3Command
        {
            get => _panicButton3Command;
            set
            {
                if (Equals(_panicButton3Command, value))
                    return;
                _panicButton3Command = value;
                OnPropertyChanged(nameof(PanicButton3Command));
            }
        }

        public string PanicButtonImagePath
        {
            get => _panicButtonImagePath;
            set
            {
                // Ordinal comparison treats strings that differ only in case as different, so such
                // a change is still raised to the view.
                if (string.Equals(_panicButtonImagePath, value, StringComparison.Ordinal))
                    return;
                _panicButtonImagePath = value;
                OnPropertyChanged(nameof(PanicButtonImagePath));
            }
        }
        public string PanicButton2ImagePath
        {
            get => _panicButton2ImagePath;
            set
            {
                if (string.Equals(_panicButton2ImagePath, value, StringComparison.Ordinal))
                    return;
                _panicButton2ImagePath = value;
                OnPropertyChanged(nameof(PanicButton2ImagePath));
            }
        }
        public string PanicButton3ImagePath
        {
            get => _panicButton3ImagePath;
            set
            {
                if (string.Equals(_panicButton3ImagePath, value, StringComparison.Ordinal))
                    return;
                _panicButton3ImagePath = value;
                OnPropertyChanged(nameof(PanicButton3ImagePath));
            }
        }

        public string MemberName
        {
            get => _memberName;
            set
            {
                if (string.Equals(_memberName, value, StringComparison.Ordinal))
                    return;
                _memberName = value;
                OnPropertyChanged(nameof(MemberName));
            }
        }
        /// <summary>
        /// Skips SetProperty when the new value Equals the current one.
        /// </summary>
        public ProductModel Product { get => _productModel; set { if (Equals(_productModel, value)) return; SetProperty(ref _productModel, value); } }


        /// <summary>
        /// Returns the first product, or null when GetProducts yields an empty list.
        /// ConfigureAwait(false) lets the continuation run off the calling context while the
        /// constructor waits on it.
        /// </summary>
        private async Task<ProductModel> GetPanicProductModel()
        {
            var products = await GetProducts().ConfigureAwait(false);
            return products.FirstOrDefault();
        }

        private async Task<List<ProductModel>> GetProducts()
        {
            return new List<ProductModel>();
        }

        /// <summary>
        /// With no Product, the route is sent as "PanicItemPage?model=" with an empty value.
        /// Otherwise the product is serialized to JSON on a worker thread and escaped with
        /// Uri.EscapeDataString, so characters such as &amp;, = and ? in the JSON cannot split the
        /// query string.
        /// </summary>
        private async void PanicButtonClicked(object obj)
        {
            var jsonStr = "";
            if (Product != null)
            {
                jsonStr = await Task.Run(() => Uri.EscapeDataString(JsonConvert.SerializeObject(Product)));
            }

            await Shell.Current.GoToAsync($"PanicItemPage?model={jsonStr}");
        }

        private async void PanicButton2Clicked(object obj)
        {
            try
            {
                // Worked case: a setting of "0123456789" loses every leading zero to give
                // "123456789", then becomes "+27123456789" (12 characters). That matches the
                // pattern, which demands one + or non-zero digit followed by exactly 11 digits.
                // Ten significant digits would give 13 characters and the "not Valid" alert. A
                // null setting makes TrimStart throw, which lands in the catch below.
                var number = DefaultSettings.PanicButton2Number;
                number = number.TrimStart('0');
                number = string.Format("{0}{1}", "+27", number);
                string mobileNoPattern = @"^[+1-9][0-9]{11}$";
                if (Regex.IsMatch(number, mobileNoPattern))
                {
                    // The launch is posted to the UI thread, and this handler moves on without
                    // waiting for it to run.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DependencyService.Get<IAppHandler>().LaunchApp(String.Format("{0}{1}", "tel:", number));
                    });
                }
                else
                {
                    await _messageService.ShowAsync("Making a call", "Mobile No not Valid.");
                }
            }
            catch
            {
                await _messageService.ShowAsync("Making a call", "error.");
            }
        }

        private async void PanicButton3Clicked(object obj)
        {
            try
            {
                // Same trimming, prefix and pattern as the second button; only the catch blocks
                // below differ.
                var number = DefaultSettings.PanicButton3Number;
                number = number.TrimStart('0');
                number = string.Format("{0}{1}", "+27", number);
                string mobileNoPattern = @"^[+1-9][0-9]{11}$";
                if (Regex.IsMatch(number, mobileNoPattern))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DependencyService.Get<IAppHandler>().LaunchApp(String.Format("{0}{1}", "tel:", number));
                    });
                }
                else
                {
                    await _messageService.ShowAsync("Making a call", "Mobile No not Valid.");
                }
            }
            catch (FeatureNotSupportedException)
            {
                await _messageService.ShowAsync("Making a call", "Phone Dialer is not supported on this device.");
            }
            catch (Exception)
            {
                await _messageService.ShowAsync("Making a call", "An error has occurred.");
            }
        }

        /// <summary>
        /// Expects the Syncfusion ItemTappedEventArgs of a list tap. A tapped item that is not a
        /// ProductModel leaves productModel null and nothing happens. A product takes the same
        /// escaped-JSON route to PanicItemPage as the first panic button.
        /// </summary>
        private async void ProductClicked(object obj)
        {
            var item = obj as ItemTappedEventArgs;
            var productModel = item.ItemData as ProductModel;
            if (productModel != null)
            {
                var jsonStr = await Task.Run(() => Uri.EscapeDataString(JsonConvert.SerializeObject(productModel)));
                await Shell.Current.GoToAsync($"PanicItemPage?model={jsonStr}");
            }
        }
    }
}
