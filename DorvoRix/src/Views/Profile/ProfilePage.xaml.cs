using DorvoRix.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    /// <summary>
    /// The member's profile: name, mobile number and photo, a link to the personal details, and
    /// the dependants list with its add button.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage
    {
        private readonly ProfileViewModel _viewModel;

        public ProfilePage()
        {
            InitializeComponent();
            BindingContext = _viewModel = new ProfileViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Loads only while the list is empty; a dependant has no load command.
            if (_viewModel.Dependants.Count == 0)
            {
                _viewModel.LoadDependantsCommand?.Execute(null);
            }
        }
    }
}
