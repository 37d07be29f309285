using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using DorvoRix.Controls;
using DorvoRix.ViewModels.Profile;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileDetailsEditPage : ContentPage
    {
        private readonly ProfileDetailsViewModel _viewModel;

        /// <summary>
        /// The view model is set before navigation completes, so the "UserID" query reaches it
        /// and loads the stored profile.
        /// </summary>
        public ProfileDetailsEditPage()
        {
            InitializeComponent();
            BindingContext = _viewModel = new ProfileDetailsViewModel();
        }

        /// <summary>
        /// Copies the stored profile into the form; skipped while no profile is stored.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel.UserProfile != null)
                await _viewModel.LoadAsync();
        }

        #region Members

        [System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void __InitComponentRuntime()
        {
            this.LoadFromXaml(typeof(ProfileDetailsEditPage));
            this.NameEntry = this.FindByName<global::Xamarin.Forms.Entry>("NameEntry");
            this.SurnameEntry = this.FindByName<global::Xamarin.Forms.Entry>("SurnameEntry");
            this.IdNumberEntry = this.FindByName<global::Xamarin.Forms.Entry>("IdNumberEntry");
            this.GenderEntry = this.FindByName<global::Xamarin.Forms.Picker>("GenderEntry");
            this.EmailAddressEntry = this.FindByName<global::Xamarin.Forms.Entry>("EmailAddressEntry");
            this.MobilePhoneNumberEntry = this.FindByName<global::Xamarin.Forms.Entry>("MobilePhoneNumberEntry");
            this.AlternateNumberEntry = this.FindByName<global::Xamarin.Forms.Entry>("AlternateNumberEntry");
            this.ProfileUpdateButton
                = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("ProfileUpdateButton");
        }

        private static ControlTemplate CreateKeyboardTemplate()
        {
            return new ControlTemplate(() =>
            {
                var stackLayout = new NoResizeStackLayout { Spacing = 0 };
                // The page's Content is shown here, inside the stack.
                stackLayout.Children.Add(new ContentPresenter());

                var keyboardView = new KeyboardView();
                // A separate name scope keeps names inside the template apart from the page's
                // names.
                NameScope.SetNameScope(keyboardView, new NameScope());
                keyboardView.Children.Add(stackLayout);
                return keyboardView;
            });
        }
    }
    #endregion          
}
