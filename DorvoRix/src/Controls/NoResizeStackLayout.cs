using Xamarin.Forms;

namespace DorvoRix.Controls
{
    /// <summary>
    /// The stack inside a KeyboardView: it keeps its size when the soft keyboard opens, so the form
    /// scrolls up with the KeyboardView instead of being squeezed.
    /// </summary>
    public class NoResizeStackLayout : StackLayout
    {
    }
}
