using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.TwentyFourHourAssist
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class TwentyFourHourAssistStyles : ResourceDictionary
    {
        public TwentyFourHourAssistStyles()
        {
            // Loads the styles from the paired markup; skipping it leaves the dictionary empty.
            InitializeComponent();
        }
    }
}
