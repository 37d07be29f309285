/*
 * Page that builds its own view model as binding context, telling it to load each time the page
 * appears and to unload each time it disappears.
 */
using System;
using DorvoRix.ViewModels;
using DorvoRix.ViewModels.Policy;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Policy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyProductInfoPage : ContentPage
    {
        private readonly PolicyProductInfoViewModel _viewModel;
        public PolicyProductInfoPage()
        {
            InitializeComponent();
            // One instance is kept both in the field and as binding context, so bindings and code
            // share the same state.
            BindingContext = _viewModel = new PolicyProductInfoViewModel();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            var vm = base.BindingContext as BaseViewModel;
            // The base call runs before the view model loads.
            await vm?.LoadAsync();
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();

            var vm = base.BindingContext as BaseViewModel;
            await vm?.UnloadAsync();
        }
    }
}
