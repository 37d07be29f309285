using System;
using System.Globalization;
using DorvoRix.Framework.Validators.Rules;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.Converters
{
    /// <summary>
    /// Decides whether the validation message under the entry given as ConverterParameter shows:
    /// true once the user has left the entry (the bound value is its IsFocused) with text that is
    /// not an e-mail address. An empty entry shows no message.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StringToBooleanConverter : IValueConverter
    {
        private static readonly IsValidEmailRule<string> EmailRule = new IsValidEmailRule<string>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(parameter is Entry entry) || value is bool isFocused && isFocused)
                return false;

            return !string.IsNullOrWhiteSpace(entry.Text) && !IsValid(entry.Text);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        protected virtual bool IsValid(string text) => EmailRule.Check(text);
    }
}
