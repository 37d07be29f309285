using DorvoRix.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    /// <summary>
    /// Edits a dependant passed as JSON under "model" and saves it through UpdateCommand.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DependantDetailsEditPage : ContentPage
    {
        private readonly DependantProfileViewModel _viewModel;

        public DependantDetailsEditPage()
        {
            InitializeComponent();
            // Set before navigation completes, so the "model" query reaches the view model.
            BindingContext = _viewModel = new DependantProfileViewModel();
        }

        /// <summary>
        /// Copies the dependant into the form; skipped while no dependant was passed.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel.DependantProfile != null)
                await _viewModel.LoadAsync();
        }
    }
}
