/*
 * Drives a list of 24-hour assist products. LoadProductsCommand clears AssistServices and refills
 * it from GetProducts. GetProducts reads a JSON product list cached in Preferences under
 * "ClientProductList", or, when that cache is empty, asks IProductService and writes the reply to
 * it. Tapping a product serializes it to JSON and passes it to the info page through the route's
 * query string. The two call commands both use DefaultSettings.TriggerNumber, one through a tel:
 * URI and one through the phone dialer, and report failures through IMessageService.
 */
using DorvoRix.Features.Api.Product;
using DorvoRix.Features.Settings;
using DorvoRix.Framework;
using DorvoRix.Models.Products;
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;
using ItemTappedEventArgs = Syncfusion.ListView.XForms.ItemTappedEventArgs;

namespace DorvoRix.ViewModels.TwentyFourHourAssist
{
    public class TwentyFourHourAssistServicesViewModel : BaseViewModel
    {
        private Command loadProductsCommand;
        private ICommand productSelectedCommand;
        private ICommand callTappedCommand;
        private ICommand callMeBackTappedCommand;

        /// <summary>
        /// Resolved on every read, falling back to a new ProductService when nothing is registered.
        /// </summary>
        public IProductService ProductService => DependencyService.Get<IProductService>() ?? new ProductService();

        public ObservableCollection<ProductModel> AssistServices { get; }

        public Command LoadProductsCommand {
            get => loadProductsCommand;
            set
            {
                if (Equals(loadProductsCommand, value))
                    return;
                loadProductsCommand = value;
                OnPropertyChanged();
            }
        }

        public Command<ProductModel> ProductTapped { get; }

        /// <summary>
        /// Resolved once per view model and used for the call error messages, with a fallback to a
        /// new MessageService.
        /// </summary>
        readonly IMessageService _messageService = DependencyService.Get<IMessageService>() ?? new MessageService();
        private ProductModel _selectedItem;

        public TwentyFourHourAssistServicesViewModel()
        {
            Title = "Browse";
            AssistServices = new ObservableCollection<ProductModel>();
            // The lambda awaits the load, but Command invokes it without awaiting, so executing
            // the command returns before loading finishes.
            LoadProductsCommand = new Command(async () => await ExecuteLoadItemsCommand());

            ProductSelectedCommand = new Command(ProductClicked);

            CallButtonTappedCommand = new Command(CallTriggerNumber);

            CallMeBackButtonTappedCommand = new Command(SendCallBack);

        }

        public ICommand ProductSelectedCommand
        {
            get => productSelectedCommand;
            set
            {
                if (Equals(productSelectedCommand, value))
                    return;
                productSelectedCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand CallButtonTappedCommand
        {
            get => callTappedCommand;
            set
            {
                if (Equals(callTappedCommand, value))
                    return;
                callTappedCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand CallMeBackButtonTappedCommand
        {
            get => callMeBackTappedCommand;
            set
            {
                if (Equals(callMeBackTappedCommand, value))
                    return;
                callMeBackTappedCommand = value;
                OnPropertyChanged();
            }
        }

        async Task ExecuteLoadItemsCommand()
        {

            IsBusy = true;

            try
            {
                // Clearing before the fetch leaves the list empty while the request runs, and also
                // after a failure, since exceptions here are swallowed.
                AssistServices.Clear();
                var items = await GetProducts();

                foreach (var item in items)
                {
                    AssistServices.Add(item);
                }

            }
            catch (Exception)
            {

            }
            finally
            {
                // Reset in finally so that a failed fetch does not leave the busy indicator on.
                IsBusy = false;
            }
        }

        public void OnAppearing()
        {
            // Forces IsBusy off whenever the page appears, whatever state a previous load left
            // behind.
            IsBusy = false;
        }

        async void ProductClicked(object obj)
        {
            // The command parameter is expected to be the Syncfusion list's tap arguments, and a
            // tapped row whose data is not a ProductModel returns early.
            ItemTappedEventArgs item = obj as ItemTappedEventArgs;

            ProductModel productModel = item.ItemData as ProductModel;

            if (productModel == null)
                return;

            // EscapeDataString keeps JSON characters such as quotes, braces and colons from
            // breaking the query string, so {"a":1} becomes %7B%22a%22%3A1%7D. Serialization runs
            // on a worker thread.
            string jsonStr = await Task.Run(()=> Uri.EscapeDataString(JsonConvert.SerializeObject(productModel)));

            await Shell.Current.GoToAsync($"TwentyFourHourAssistServiceInfoPage?Content={jsonStr}");
        }
     
        async Task<List<ProductModel>> GetProducts()
        {
           
            var productRequest = new SchemeProgrammeProductsRequestModel();

  
            // The empty-string default means nothing is cached. A stored "[]" is treated the same
            // way, so an empty product list is fetched again rather than reused.
            var clientProducts = Xamarin.Essentials.Preferences.Get("ClientProductList", "");

            if (!string.IsNullOrEmpty(clientProducts) && clientProducts != "[]")
            {
                List<ProductModel> productsSessionStored = JsonConvert.DeserializeObject<List<ProductModel>>(clientProducts);

                foreach (ProductModel item in productsSessionStored)
                {
                    string iconId = item.ProductIcon;
                    // ProductIcon holds a key into the application resources and is replaced by
                    // that resource's string value.
                    if (!string.IsNullOrEmpty(iconId) || !string.IsNullOrWhiteSpace(iconId))
                        item.ProductIcon = (string)Xamarin.Forms.Application.Current.Resources[iconId];
                }

                return productsSessionStored;
            }
            else
            {
                // The request is built from the tenant setting and the user's stored preferences,
                // defaulting to not dependant and user 0.
                productRequest.TenantId = DefaultSettings.HaloNext_TenantId;
                productRequest.IsDependant = Preferences.Get("isDependant", false);
                productRequest.UserId = Preferences.Get("UserId", 0);

           
                var products = await ProductService.GetProducts(productRequest);
                // Serialized before the icon loop below, so the cache keeps the resource keys, not
                // the resolved values, which is why the cached branch resolves them again on each
                // read.
                string productsSerialized = JsonConvert.SerializeObject(products);
                Preferences.Set("ClientProductList", productsSerialized);
            
                foreach (ProductModel item in products)
                {
                    string iconId = item.ProductIcon;
                    if (!string.IsNullOrEmpty(iconId) || !string.IsNullOrWhiteSpace(iconId))
                        item.ProductIcon = (string)Xamarin.Forms.Application.Current.Resources[iconId];
                }

               return products;

            }
        }

        public async void CallTriggerNumber(object obj)
        {
            try
            {
                var number = DefaultSettings.TriggerNumber;
                // Opens a tel: URI through Launcher, and the platform's handler decides what
                // happens with it.
                Launcher.OpenAsync("tel:" + number);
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

        public async void SendCallBack(object obj)
        {
            try
            {
                var number = DefaultSettings.TriggerNumber;
                // Opens the phone dialer with the same trigger number.
                // FeatureNotSupportedException means the device has no dialer and gets its own
                // message.
                PhoneDialer.Open(number);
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
    }
}
