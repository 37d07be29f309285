using Xamarin.Forms;

namespace DorvoRix.Controls
{
    /// <summary>
    /// A label whose Text is HTML, shown formatted (TextType.Html).
    /// </summary>
    public class HtmlLabel : Label
    {
        public HtmlLabel()
        {
            TextType = TextType.Html;
        }
    }
}
