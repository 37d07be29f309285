using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims {
	/// <summary>
	/// An geyser claim fast track page for use in a claim application.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FastTrackGeyserClaimPage : ContentPage {
		/// <summary>
		/// Loads the page's XAML at runtime and then binds each named element to its field. The
		/// lookups must come after LoadFromXaml, because the name scope they search is only filled
		/// once the XAML has been loaded.
		/// </summary>
		private void __InitComponentRuntime() {
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::DorvoRix.Views.Claims.FastTrackGeyserClaimPage));
			// FindByName returns null when no element in the XAML carries the given name, so each
			// name here must match its x:Name exactly. The type argument must match the element's
			// declared type, or the cast fails.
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
	}
}
