using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]  
    public partial class ClaimPageStyles : ResourceDictionary
    {
        public ClaimPageStyles()
        {
            // Loads the styles from the paired XAML; without it the dictionary stays empty.
            InitializeComponent();
        }
    }
}
