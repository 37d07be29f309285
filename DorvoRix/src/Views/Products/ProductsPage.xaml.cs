using DorvoRix.ViewModels.Product;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Products
{
    /// <summary>
    /// The tenant's products; each opens ProductInfoPage with its information and terms.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductsPage : ContentPage
    {
        private readonly ProductInfoViewModel _viewModel;

        public ProductsPage()
        {
            InitializeComponent();
            // Without a ProductId the view model fills its product list.
            BindingContext = _viewModel = new ProductInfoViewModel();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await _viewModel.LoadAsync();
        }
    }
}
