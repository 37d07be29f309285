/*
 * Turns a DateTime into a relative label for a binding: "Today", "Yesterday", or a long date for
 * anything else, compared against the device's local clock.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.Converters
{
    /// <summary>
    /// Preserve keeps all members when the linker trims the app, since they are reached only
    /// through bindings.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class DateTimeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime currentTime = DateTime.Now;
            DateTime dateTimeValue = (DateTime)value;

            // Only the date parts are compared, so any time of day on the current local date
            // counts as today.
            if (dateTimeValue.Date == currentTime.Date)
            {
                return "Today";
            }
            else if (dateTimeValue.Date == currentTime.AddDays(-1).Date)
            {
                return "Yesterday";
            }
            else
            {
                // The current culture is used rather than the culture argument, giving the full
                // month name, a two-digit day and a four-digit year.
                return dateTimeValue.ToString("MMMM dd, yyyy", CultureInfo.CurrentCulture);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
