using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorvoRix.ViewModels.Claims;

namespace DorvoRix.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FastTrackWindscreenClaimPage : ContentPage
    {
        public FastTrackWindscreenClaimPage()
        {
            InitializeComponent();
            // Bindings are attached here, before any BindingContext exists, and resolve whenever
            // one is set later.
            ApplyFieldBindings();
            LoadingSection.IsVisible = false;
        }

        #region - Methods

        protected override void OnAppearing()
        {
            base.OnAppearing();

            FastTrackWindscreenClaimDetailsViewModel detailsViewModel = BindingContext as FastTrackWindscreenClaimDetailsViewModel;

            // Reloads on every appearance, not just the first; skipped when the page's
            // BindingContext is not this view model.
            detailsViewModel?.LoadUserDetails();
        }

        private void ApplyFieldBindings()
        {
            ServerIDEntryFTC.SetBinding(Entry.TextProperty, "UserProfile.ServerID");
            NameEntryFTC.SetBinding(Entry.TextProperty, "Name.Value");
            IdNumberEntryFTC.SetBinding(Entry.TextProperty, "IdNumber.Value");
            MobilePhoneNumberEntryFTC.SetBinding(Entry.TextProperty, "Cellphone.Value");
            AddressEntryFTC.SetBinding(Entry.TextProperty, "Address.Value");
            // Binds only to the first item of the EmailAddress pair.
            EmailAddressEntryFTC.SetBinding(Entry.TextProperty, "EmailAddress.Item1.Value");
        }

        #endregion
    }
}
