using DorvoRix.ViewModels.Policy;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Policy
{
    /// <summary>
    /// The member's policies, fetched from the configured policy administration system.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyPage : ContentPage
    {
        private readonly PolicyViewModel _viewModel;

        public PolicyPage()
        {
            InitializeComponent();
            BindingContext = _viewModel = new PolicyViewModel();
        }

        /// <summary>
        /// The view model fetches only while it holds no policy view, so coming back keeps the list.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await _viewModel.LoadAsync();
        }
    }
}
