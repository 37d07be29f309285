using Xamarin.Forms;

namespace DorvoRix.Constants
{
    /// <summary>
    /// Colours the pages set from code.
    /// </summary>
    public static class ColourConstants
    {
        /// <summary>
        /// The app's "Red": the bar beside a field whose value failed validation.
        /// </summary>
        public static readonly Color ErrorIconParentColour = Color.FromHex("#FF4A4A");
    }
}
