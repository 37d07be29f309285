using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Policy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class PolicyStyles:ResourceDictionary
    {

        public PolicyStyles()
        {
            // Loads the styles from markup; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
