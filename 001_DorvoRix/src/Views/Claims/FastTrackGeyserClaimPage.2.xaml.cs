using DorvoRix.Controls;
using DorvoRix.Framework.Validators;
using DorvoRix.Resources.Styles;
using DorvoRix.ViewModels.Claims;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims
{
    public partial class FastTrackGeyserClaimPage
    {
        /// <summary>
        /// Each call returns a new Binding, because one Binding instance cannot be attached to more
        /// than one bindable property. The paths resolve against the page's BindingContext at
        /// runtime, so renaming a view-model property breaks the binding silently.
        /// </summary>
        private static Binding EmailAddressIsValidBinding() =>
            new Binding("EmailAddress.Item1.IsValid");

        private static Binding EmailAddressErrorsBinding() =>
            new Binding("EmailAddress.Item1.Errors");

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
            // The factory runs once for each control that applies the template, so every page gets
            // its own presenter, stack and keyboard view.
            return new ControlTemplate(() =>
            {
                var presenter = new ContentPresenter();

                var stack = new NoResizeStackLayout { Spacing = 0d };
                stack.Children.Add(presenter);

                var keyboardView = new KeyboardView();
                keyboardView.Children.Add(stack);

                return keyboardView;
            });
        }
    }
}
