using Xamarin.Forms;

namespace DorvoRix.Controls
{
    /// <summary>
    /// The root of a form page: a grid whose content a platform renderer lifts above the soft
    /// keyboard, so the focused entry stays visible.
    /// </summary>
    public class KeyboardView : Grid
    {
    }
}
