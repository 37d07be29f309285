using System;
using System.Collections.Generic;
using System.Globalization;
using DorvoRix.Constants;
using DorvoRix.Framework.Constants;
using Xamarin.Forms;

namespace DorvoRix.Views.Claims
{
    public partial class FastTrackWindscreenClaimPage : ContentPage
    {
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
    }
}
