using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views/Claims/ClaimPageStyles.xaml")]
    public partial class ClaimPageStyles : ResourceDictionary
    {
        public ClaimPageStyles()
        {
            // Fills the dictionary from its compiled markup; without this it stays empty.
            InitializeComponent();
        }
    }
}
