/*
 * Xamarin.Forms page that creates its own view model when constructed, asks it to load each time
 * the page appears, and asks it to unload each time the page disappears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorvoRix.ViewModels;
using DorvoRix.ViewModels.TwentyFourHourAssist;
using Syncfusion.XForms.Buttons;


namespace DorvoRix.Views.TwentyFourHourAssist
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TwentyFourHourAssistServiceInfoPage : ContentPage
    {
        public TwentyFourHourAssistServiceInfoPage()
        {
            InitializeComponent();
            BindingContext = new TwentyFourHourAssistServicesViewModel();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Casting to BaseViewModel lets any view model derived from it receive these lifecycle
            // calls.
            BaseViewModel vm = BindingContext as BaseViewModel;
            await vm?.LoadAsync();
        }


        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            BaseViewModel vm = BindingContext as BaseViewModel;

            await vm?.UnloadAsync();
        }
    }
}
