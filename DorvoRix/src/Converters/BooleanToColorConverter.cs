using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.Converters
{
    /// <summary>
    /// Colours an entry's border from its IsFocused flag: the brand's PrimaryColor while focused,
    /// otherwise the page variant's resting colour. The parameter is the variant: 0 for the
    /// translucent borders on dark pages (transparent), 1 for the outlined borders on light pages
    /// (Gray-900).
    /// </summary>
    [Preserve(AllMembers = true)]
    public class BooleanToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int.TryParse(parameter?.ToString(), out int variant);
            return BorderColor(value is bool isFocused && isFocused, variant);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static Color BorderColor(bool isFocused, int variant)
        {
            if (isFocused)
                return ResourceColor("PrimaryColor");

            return variant == 0 ? Color.Transparent : ResourceColor("Gray-900");
        }

        /// <summary>
        /// The application's colour resource, so a colour the settings override is followed.
        /// </summary>
        internal static Color ResourceColor(string key)
        {
            var resources = Application.Current?.Resources;
            if (resources != null && resources.TryGetValue(key, out var value) && value is Color color)
                return color;

            return Color.Default;
        }
    }
}
