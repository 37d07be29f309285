/*
 * Formats a count of seconds, boxed as a double, into an hours, minutes and seconds countdown
 * label for a binding.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DorvoRix.Converters
{
    public class CountdownConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var timeUntilExpiry = TimeSpan.FromSeconds((double)value);

            // Anything below one whole second, including 0.5 or negative values, shows the
            // placeholder dashes rather than zeros.
            if (timeUntilExpiry.TotalSeconds < 1)
            {
                return "-- : --";
            }
            else if (timeUntilExpiry.TotalSeconds > 86400)
            {
                return "24 : 00 : 00";
            }
            else
            {
                // Between one second and a day the hours, minutes and seconds show, so 3725 seconds
                // gives "01 : 02 : 05".
                return string.Format("{0:D2} : {1:D2} : {2:D2}", timeUntilExpiry.Hours, timeUntilExpiry.Minutes, timeUntilExpiry.Seconds);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
