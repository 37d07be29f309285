/*
 * A list-view cell whose layout is declared in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileTemplate : ViewCell
    {
        public ProfileTemplate()
        {
            // Builds the XAML-declared contents of this cell.
            InitializeComponent();
        }
    }
}
