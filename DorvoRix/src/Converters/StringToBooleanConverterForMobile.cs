using System.Text.RegularExpressions;
using Xamarin.Forms.Internals;

namespace DorvoRix.Converters
{
    /// <summary>
    /// StringToBooleanConverter for a cell number entry: the text must be 10 to 12 digits, with an
    /// optional leading "+" (0821234567 or +27821234567); spaces are ignored.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StringToBooleanConverterForMobile : StringToBooleanConverter
    {
        private static readonly Regex CellNumber = new Regex(@"^\+?\d{10,12}$");

        protected override bool IsValid(string text) => CellNumber.IsMatch(text.Replace(" ", string.Empty));
    }
}
