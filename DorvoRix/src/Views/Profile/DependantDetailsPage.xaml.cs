using System;
using DorvoRix.ViewModels.Profile;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DependantDetailsPage : ContentPage
    {
        private readonly DependantProfileViewModel _viewModel;

        /// <summary>
        /// The view model is set before navigation completes, so the "model" query (the tapped
        /// dependant) reaches it.
        /// </summary>
        public DependantDetailsPage()
        {
            // Loads the compiled XAML; named elements are null until this runs.
            InitializeComponent();
            BindingContext = _viewModel = new DependantProfileViewModel();
        }

        /// <summary>
        /// Shows the dependant passed in; skipped while none was passed.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel.DependantProfile != null)
                await _viewModel.LoadAsync();
        }

        /// <summary>
        /// Opens the edit form with the dependant shown, passed the same way as to this page.
        /// </summary>
        private async void Edit_Tapped(object sender, EventArgs e)
        {
            var model = Uri.EscapeDataString(JsonConvert.SerializeObject(_viewModel.DependantProfile));
            await Shell.Current.GoToAsync($"{nameof(DependantDetailsEditPage)}?model={model}");
        }
    }
}
