using System;
using System.Globalization;
using DorvoRix.Models.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.Converters
{
    /// <summary>
    /// Gives the preview line of a chat from its last message type: for a text message, the
    /// message itself (taken from the chat bound to the label given as ConverterParameter); for any
    /// other type, the type's name, such as "Photo".
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StringToMessageTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var messageType = value as string;
            if (string.IsNullOrEmpty(messageType) || messageType == "Text")
                return ((parameter as Label)?.BindingContext as ChatDetail)?.Message ?? string.Empty;

            return messageType;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
