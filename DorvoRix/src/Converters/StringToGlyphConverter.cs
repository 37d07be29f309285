using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.Converters
{
    /// <summary>
    /// Gives the icon glyph for a chat's last message type, looked up as an application resource
    /// named after the type (as product icons are). A text message has no icon: the label given as
    /// ConverterParameter is hidden then, and also when no glyph exists for the type.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StringToGlyphConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var messageType = value as string;
            string glyph = null;
            var resources = Application.Current?.Resources;
            if (!string.IsNullOrEmpty(messageType) && messageType != "Text" && resources != null
                && resources.TryGetValue(messageType, out var resource))
            {
                glyph = resource as string;
            }

            if (parameter is Label label)
                label.IsVisible = !string.IsNullOrEmpty(glyph);

            return glyph ?? string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
