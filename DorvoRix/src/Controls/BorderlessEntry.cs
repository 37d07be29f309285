using Xamarin.Forms;

namespace DorvoRix.Controls
{
    /// <summary>
    /// An entry drawn without its own border or underline; the pages put it inside an SfBorder.
    /// The platform's entry renderer removes the native background.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
