using DorvoRix.Features.Api.Product;
using DorvoRix.Features.Logging;
using DorvoRix.Features.Settings;
using DorvoRix.Models.Products;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using ItemTappedEventArgs = Syncfusion.ListView.XForms.ItemTappedEventArgs;

namespace DorvoRix.ViewModels.Product
{
    /// <summary>
    /// Serves both product pages: without a ProductId it fills Products for the list page, and
    /// with the ProductId of the route query it shows that product's information and terms.
    /// </summary>
    [QueryProperty(nameof(ProductId), nameof(ProductId))]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class ProductInfoViewModel : BaseViewModel
    {
        private string productId;
        private string productName;
        private string productInfoHtml;
        private string productTermsHtml;
        private bool isLoading;
        private bool isTabVisible;

        public IProductService ProductService => DependencyService.Get<IProductService>() ?? new ProductService();
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        public ProductInfoViewModel()
        {
            Title = "Products";
            Products = new ObservableCollection<ProductModel>();
            ProductTappedCommand = new Command(ProductTapped);
        }

        public ObservableCollection<ProductModel> Products { get; }

        /// <summary>
        /// Takes the SfListView's ItemTappedEventArgs or the product itself.
        /// </summary>
        public ICommand ProductTappedCommand { get; }

        public string ProductId
        {
            get => productId;
            set => SetProperty(ref productId, value);
        }

        public string ProductName
        {
            get => productName;
            set => SetProperty(ref productName, value);
        }

        public string ProductInfoHtml
        {
            get => productInfoHtml;
            set => SetProperty(ref productInfoHtml, value);
        }

        public string ProductTermsHtml
        {
            get => productTermsHtml;
            set => SetProperty(ref productTermsHtml, value);
        }

        public bool IsLoading
        {
            get => isLoading;
            set => SetProperty(ref isLoading, value);
        }

        /// <summary>
        /// The tabs show only once a product has been found.
        /// </summary>
        public bool IsTabVisible
        {
            get => isTabVisible;
            set => SetProperty(ref isTabVisible, value);
        }

        /// <summary>
        /// Loads the tenant's products again on every call. A failed load leaves the list empty
        /// and the tabs hidden.
        /// </summary>
        public override async Task LoadAsync()
        {
            IsLoading = true;
            IsBusy = true;
            try
            {
                var products = await GetProducts();

                if (string.IsNullOrEmpty(ProductId))
                {
                    Products.Clear();
                    foreach (var item in products)
                        Products.Add(item);
                    NoRecordVisable = Products.Count == 0;
                    return;
                }

                var product = products.FirstOrDefault(p => p.ProductId.ToString() == ProductId);
                if (product == null)
                {
                    IsTabVisible = false;
                    NoRecordVisable = true;
                    return;
                }

                ProductName = product.ProductName;
                ProductInfoHtml = product.ProductInfoHtml;
                ProductTermsHtml = product.ProductTermsHtml;
                IsTabVisible = true;
            }
            catch (Exception exception)
            {
                LoggingService?.Error(exception);
                NoRecordVisable = true;
            }
            finally
            {
                IsLoading = false;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Builds the request as the 24-hour assist services list does: the tenant from
        /// DefaultSettings, the signed-in user and whether they are a dependant.
        /// </summary>
        private Task<List<ProductModel>> GetProducts()
        {
            var productRequest = new SchemeProgrammeProductsRequestModel
            {
                TenantId = DefaultSettings.HaloNext_TenantId,
                IsDependant = Preferences.Get("isDependant", false),
                UserId = Preferences.Get("UserId", 0)
            };

            return ProductService.GetProducts(productRequest);
        }

        private async void ProductTapped(object obj)
        {
            var product = (obj as ItemTappedEventArgs)?.ItemData as ProductModel ?? obj as ProductModel;
            if (product == null)
                return;

            await Shell.Current.GoToAsync($"{nameof(Views.Products.ProductInfoPage)}?{nameof(ProductId)}={product.ProductId}");
        }
    }
}
