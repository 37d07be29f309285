using DorvoRix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views
{
    /// <summary>
    /// About us: the tenant's logo, its About text from the server, and a link to the website.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        private readonly AboutViewModel _viewModel;

        public AboutPage()
        {
            InitializeComponent();
            BindingContext = _viewModel = new AboutViewModel();
        }

        /// <summary>
        /// Loads the About text each time the page appears.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await _viewModel.LoadAsync();
        }
    }
}
