/*
 * Xamarin.Forms list cell whose content is defined in its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Panic.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PanicProductTemplate : ViewCell
    {
        public PanicProductTemplate()
        {
            // Builds the XAML-defined content; without this call the cell shows nothing.
            InitializeComponent();
        }
    }
}
