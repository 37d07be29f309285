/*
 * List cell whose content is built from its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Policy.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyItemDetailsTemplate : ViewCell
    {
        public PolicyItemDetailsTemplate()
        {
            // Creates the views declared in the XAML; without this call the cell shows nothing.
            InitializeComponent();
        }
    }
}
