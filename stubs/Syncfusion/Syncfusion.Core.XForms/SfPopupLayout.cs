// Stand-in for Syncfusion.SfPopupLayout.XForms' SfPopupLayout (C# only, not served): DorvoRix only creates one
// (PanicCountDownViewModel), so it is an empty holder.
using Syncfusion.Licensing;
using Xamarin.Forms;

namespace Syncfusion.XForms.PopupLayout
{
    public class SfPopupLayout : ContentView
    {
        public SfPopupLayout()
        {
            LicenseNotice.ControlCreated();
        }
    }
}
