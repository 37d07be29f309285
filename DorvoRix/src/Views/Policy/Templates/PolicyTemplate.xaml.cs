/*
 * Code-behind for a Xamarin.Forms cell whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Policy.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyTemplate : ViewCell
    {
        public PolicyTemplate()
        {
            // Builds the XAML-declared child views; they exist only after this call.
            InitializeComponent();
        }
    }
}
