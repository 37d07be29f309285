/*
 * A Xamarin.Forms page for a fast-track geyser claim. Each time it appears, it asks its view model
 * to load data asynchronously. A runtime initialiser loads the page's XAML and resolves named
 * entries, a loading section and a submit button into fields. Static helpers build bindings to the
 * email, incident address, incident description and submit command paths. A control template wraps
 * content in a keyboard-aware layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorvoRix.Controls;
using DorvoRix.Framework.Validators;
using DorvoRix.ViewModels.Claims;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace DorvoRix.Views.Claims {
	/// <summary>
	/// An geyser claim fast track page for use in a claim application.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FastTrackGeyserClaimPage : ContentPage {
		/// <summary>
		/// The view model is declared in the XAML; every field binds there.
		/// </summary>
		public FastTrackGeyserClaimPage() {
			InitializeComponent();
		}

		/// <summary>
		/// Fills the form from the stored profile and the member's policy on every appearance.
		/// </summary>
		protected override async void OnAppearing() {
			base.OnAppearing();
			// If the binding context is null or of another type, nothing is loaded and the form
			// keeps whatever it holds.
			if (BindingContext is FastTrackGeyserClaimDetailsViewModel viewModel)
				await viewModel.LoadAsync();
		}

		private void __InitComponentRuntime() {
			// XAML loading must come first, because the names looked up below exist only after the
			// XAML has been parsed into this page.
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::DorvoRix.Views.Claims.FastTrackGeyserClaimPage));
			// Each string must match an x:Name in the XAML, so renaming an element there means
			// changing its string here too.
			LoadingSection = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "LoadingSection");
			ServerIDEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "ServerIDEntry");
			NameEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NameEntry");
			IdNumberEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "IdNumberEntry");
			MobilePhoneNumberEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "MobilePhoneNumberEntry");
			AddressEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "AddressEntry");
			EmailAddressEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "EmailAddressEntry");
			IncidentAddressEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "IncidentAddressEntry");
			IncidentDescriptionEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "IncidentDescriptionEntry");
			SubmitClaimButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.XForms.Buttons.SfButton>(this, "SubmitClaimButton");
		}

        /// <summary>
        /// Paths resolve against the page's binding context; email validation sits under the Item1
        /// member of EmailAddress rather than directly on it.
        /// </summary>
        private static Binding EmailAddressIsValidBinding() =>
            new Binding("EmailAddress.Item1.IsValid");

        private static Binding EmailAddressErrorsBinding() =>
            new Binding("EmailAddress.Item1.Errors");

        /// <summary>
        /// Incident address and description each expose a Value, IsValid and Errors trio, bound
        /// separately by these helpers.
        /// </summary>
        private static Binding IncidentAddressValueBinding() =>
            new Binding("IncidentAddress.Value");

        private static Binding IncidentAddressIsValidBinding() =>
            new Binding("IncidentAddress.IsValid");

        private static Binding IncidentAddressErrorsBinding() =>
            new Binding("IncidentAddress.Errors");

        private static Binding IncidentDescriptionValueBinding() =>
            new Binding("IncidentDescription.Value");

        private static Binding IncidentDescriptionIsValidBinding() =>
            new Binding("IncidentDescription.IsValid");

        private static Binding IncidentDescriptionErrorsBinding() =>
            new Binding("IncidentDescription.Errors");

        private static Binding SubmitClaimCommandBinding() =>
            new Binding("SubmitClaimCommand");

        private static ControlTemplate CreateKeyboardTemplate()
        {
            // The factory runs for every control that uses this template, so each gets its own
            // presenter, stack and keyboard view.
            return new ControlTemplate(() =>
            {
                // The presenter marks where the templated control's own content is placed.
                var presenter = new ContentPresenter();

                // Zero spacing keeps the stack from adding gaps around the presented content.
                var stack = new NoResizeStackLayout { Spacing = 0d };
                stack.Children.Add(presenter);

                var keyboardView = new KeyboardView();
                keyboardView.Children.Add(stack);

                return keyboardView;
            });
        }
	}
}
