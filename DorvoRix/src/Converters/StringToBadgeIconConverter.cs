using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.Converters
{
    /// <summary>
    /// Gives the badge icon for a chat's status text (such as its AvailableStatus), looked up as an
    /// application resource of that name; no resource, or no status, gives no icon.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StringToBadgeIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = value as string;
            var resources = Application.Current?.Resources;
            if (string.IsNullOrEmpty(status) || resources == null || !resources.TryGetValue(status, out var icon))
                return null;

            return icon;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
