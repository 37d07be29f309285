// Stand-in for Syncfusion.Cards.XForms' SfCardView (not served): DorvoRix uses only what SfBorder gives.
using Syncfusion.XForms.Border;

namespace Syncfusion.XForms.Cards
{
    public class SfCardView : SfBorder
    {
    }
}
