/*
 * Code-behind for a Xamarin.Forms list cell whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LicenseItemTemplate : ViewCell
    {
        public LicenseItemTemplate()
        {
            // Builds the XAML-declared content, so it must run before touching named elements.
            InitializeComponent();
        }
    }
}
