/*
 * Code-behind for a list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.TwentyFourHourAssist.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssistServiceListItemTemplate : ViewCell
    {
        public AssistServiceListItemTemplate()
        {
            // Builds the cell's contents from its XAML; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
