using Xamarin.Forms.Internals;

namespace DorvoRix.Converters
{
    /// <summary>
    /// ErrorValidationColorConverter for a cell number entry: Red while the view model flags the
    /// phone number as invalid (IsInvalidPhone).
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ErrorValidationColorConverterForMobile : ErrorValidationColorConverter
    {
        protected override string InvalidFlagName => "IsInvalidPhone";
    }
}
