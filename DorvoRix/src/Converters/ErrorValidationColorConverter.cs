using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.Converters
{
    /// <summary>
    /// Colours the border of the entry given as ConverterParameter: Red while the page's view model
    /// flags the e-mail as invalid (IsInvalidEmail), otherwise as BooleanToColorConverter does for
    /// the entry's focus and PageVariantParameter.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ErrorValidationColorConverter : IValueConverter
    {
        /// <summary>
        /// 0 for the translucent borders on dark pages, 1 for the outlined borders on light pages.
        /// </summary>
        public int PageVariantParameter { get; set; }

        /// <summary>
        /// The view model's flag that marks this entry's value invalid.
        /// </summary>
        protected virtual string InvalidFlagName => "IsInvalidEmail";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var entry = parameter as Entry ?? value as Entry;
            if (entry != null && IsFlagSet(entry.BindingContext, InvalidFlagName))
                return BooleanToColorConverter.ResourceColor("Red");

            bool isFocused = entry?.IsFocused ?? (value is bool focused && focused);
            return BooleanToColorConverter.BorderColor(isFocused, PageVariantParameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static bool IsFlagSet(object viewModel, string flagName)
        {
            var property = viewModel?.GetType().GetProperty(flagName);
            return property?.GetValue(viewModel) is bool flag && flag;
        }
    }
}
