/*
 * Page that builds its own countdown view model and forwards visibility to it, loading when shown
 * and unloading when hidden.
 */
using DorvoRix.ViewModels;
using DorvoRix.ViewModels.Panic;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Panic
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PanicItemPage : ContentPage
    {
        public PanicItemPage()
        {
            InitializeComponent();

            // Assigned after InitializeComponent so the XAML bindings resolve against this view
            // model.
            BindingContext = new PanicCountDownViewModel();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The as-cast yields null if the BindingContext was replaced by a non-BaseViewModel,
            // which skips loading.
            var vm = BindingContext as BaseViewModel;

            if (vm != null)
                await vm.LoadAsync();
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();

            // Same null-guarded cast as in OnAppearing, so unloading only runs for a BaseViewModel
            // context.
            var vm = BindingContext as BaseViewModel;

            if (vm != null)
                await vm.UnloadAsync();
        }
    }
}
