/*
 * Builds a page that creates its own view model, binds to it, and on each appearance notifies that
 * view model and loads products only when the service list is still empty.
 */
using DorvoRix.Helpers;
using DorvoRix.Models.Products;
using DorvoRix.ViewModels.TwentyFourHourAssist;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.TwentyFourHourAssist
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TwentyFourHourAssistServicesPage : ContentPage
    {
        private TwentyFourHourAssistServicesViewModel _viewModel;

        public TwentyFourHourAssistServicesPage()
        {
            InitializeComponent();

            // One instance serves as both field and BindingContext, so the OnAppearing calls reach
            // the object the XAML bindings read.
            BindingContext = _viewModel = new TwentyFourHourAssistServicesViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _viewModel.OnAppearing();

            // When the list already has items, showing the page again does not execute the load
            // command.
            if (_viewModel.AssistServices.Count == 0)
            {
                _viewModel.LoadProductsCommand.Execute(null);
            }
        }
    }
}
