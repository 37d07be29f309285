using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorvoRix.ViewModels.Claims;
using System;
using System.Collections.Generic;
using System.Globalization;
using DorvoRix.Constants;
using DorvoRix.Framework.Constants;
using DorvoRix.Controls;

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
            detailsViewModel?.LoadAsync();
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

        private void SetupObservers()
        {
            // The email state is reached through Item1 of EmailAddress, unlike the other fields,
            // which bind directly.
            EmailAddressIconParent.Triggers.Add(CreateInvalidTrigger(typeof(BoxView), "EmailAddress.Item1.IsValid", BoxView.ColorProperty, ColourConstants.ErrorIconParentColour));
            EmailAddressErrorLabel.SetBinding(Label.TextProperty, new Binding("EmailAddress.Item1.Errors", converter: new ValidationErrorsConverter()));
            EmailAddressErrorLabel.Triggers.Add(CreateInvalidTrigger(typeof(Label), "EmailAddress.Item1.IsValid", VisualElement.IsVisibleProperty, true));

            VehiclePicker.SetBinding(Picker.ItemsSourceProperty, new Binding("Vehicles"));
            // Picker.SelectedItem binds two-way by default, so the user's choice updates
            // SelectedVehicle.
            VehiclePicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedVehicle"));

            // Entry.Text binds two-way by default, so typed text is saved back to Value.
            MakeAndModelEntry.SetBinding(Entry.TextProperty, new Binding("MakeAndModel.Value"));
            MakeAndModelIconParent.Triggers.Add(CreateInvalidTrigger(typeof(BoxView), "MakeAndModel.IsValid", BoxView.ColorProperty, ColourConstants.ErrorIconParentColour));
            MakeAndModelErrorLabel.SetBinding(Label.TextProperty, new Binding("MakeAndModel.Errors", converter: new ValidationErrorsConverter()));
            MakeAndModelErrorLabel.Triggers.Add(CreateInvalidTrigger(typeof(Label), "MakeAndModel.IsValid", VisualElement.IsVisibleProperty, true));

            RegNumberEntry.SetBinding(Entry.TextProperty, new Binding("RegNumber.Value"));
            RegNumberIconParent.Triggers.Add(CreateInvalidTrigger(typeof(BoxView), "RegNumber.IsValid", BoxView.ColorProperty, ColourConstants.ErrorIconParentColour));
            RegNumberErrorLabel.SetBinding(Label.TextProperty, new Binding("RegNumber.Errors", converter: new ValidationErrorsConverter()));
            RegNumberErrorLabel.Triggers.Add(CreateInvalidTrigger(typeof(Label), "RegNumber.IsValid", VisualElement.IsVisibleProperty, true));

            VinNumberEntry.SetBinding(Entry.TextProperty, new Binding("VinNumber.Value"));
            VinNumberIconParent.Triggers.Add(CreateInvalidTrigger(typeof(BoxView), "VinNumber.IsValid", BoxView.ColorProperty, ColourConstants.ErrorIconParentColour));
            VinNumberErrorLabel.SetBinding(Label.TextProperty, new Binding("VinNumber.Errors", converter: new ValidationErrorsConverter()));
            VinNumberErrorLabel.Triggers.Add(CreateInvalidTrigger(typeof(Label), "RegNumber.IsValid", VisualElement.IsVisibleProperty, true));

            ClaimTypePicker.SetBinding(Picker.ItemsSourceProperty, new Binding("RepairReplacement"));
            ClaimTypePicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedRepairType"));

            // Only the items are bound here, and no selection is linked to the data.
            ReplacementTypePicker.SetBinding(Picker.ItemsSourceProperty, new Binding("ReplacementType"));
        }

        /// <summary>
        /// Builds a trigger that applies the setter only while the bound flag is false. When the
        /// flag becomes true again, Xamarin.Forms restores the property's earlier value, so the
        /// error colour and visibility undo themselves.
        /// </summary>
        private static DataTrigger CreateInvalidTrigger(Type targetType, string path, BindableProperty property, object value)
        {
            var trigger = new DataTrigger(targetType)
            {
                Binding = new Binding(path),
                Value = false
            };
            trigger.Setters.Add(new Setter { Property = property, Value = value });
            return trigger;
        }

        /// <summary>
        /// Turns a field's error list into label text. Any value that is not a sequence of strings,
        /// including null, shows as empty text.
        /// </summary>
        private sealed class ValidationErrorsConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Errors are joined with AppConstants.ValidationFail as the separator. An empty
                // list gives empty text.
                return value is IEnumerable<string> errors
                    ? string.Join(AppConstants.ValidationFail, errors)
                    : string.Empty;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The label is display-only, so nothing is ever written back to the source.
                return Binding.DoNothing;
            }
        }

        /// <summary>
        /// Template that wraps the page content in a keyboard-aware view so that inputs stay visible.
        /// </summary>
        internal static ControlTemplate CreateKeyboardTemplate()
        {
            return new ControlTemplate(() =>
            {
                var presenter = new ContentPresenter();

                // ContentPresenter renders the page's own Content, so the page must set Content
                // for anything to show inside this template.
                var stack = new NoResizeStackLayout { Spacing = 0 };
                stack.Children.Add(presenter);

                var keyboardView = new KeyboardView();
                keyboardView.Children.Add(stack);

                return keyboardView;
            });
        }

        internal static BindingBase CreateSelectedReplacementTypeBinding()
        {
            // TwoWay so the picked replacement type flows back into the view model, not only from
            // it.
            return new Binding(
                nameof(FastTrackWindscreenClaimDetailsViewModel.SelectedReplacementType),
                BindingMode.TwoWay);
        }

        internal static BindingBase CreateSubmitClaimCommandBinding()
        {
            // Binds by name against the BindingContext, so the page's BindingContext must be the
            // details view model.
            return new Binding(nameof(FastTrackWindscreenClaimDetailsViewModel.SubmitClaimCommand));
        }

        internal static BindingBase CreateViewModelBinding()
        {
            // "." binds to the BindingContext itself, passing the whole view model on.
            return new Binding(".");
        }
    }
}
