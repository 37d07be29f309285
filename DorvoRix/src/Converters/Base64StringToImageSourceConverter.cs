/*
 * Turns a base64 image string, with or without a leading header up to a comma, into an ImageSource
 * for a binding. It works one way only, so ConvertBack throws.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace DorvoRix.Converters
{
    public class Base64StringToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string base64String = (string)value;
            // Everything after the first comma is kept, so "data:image/png;base64,QUJD" yields
            // "QUJD". With no comma IndexOf gives -1, so the start is 0 and the whole string is
            // used.
            string stringAfterChar = base64String.Substring(base64String.IndexOf(",") + 1);

            // The stream factory decodes again each time the image source opens it, and a new
            // MemoryStream is made for each read.
            return ImageSource.FromStream(() => new MemoryStream(System.Convert.FromBase64String(stringAfterChar)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
