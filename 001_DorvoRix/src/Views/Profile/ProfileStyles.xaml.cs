using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileStyles : ResourceDictionary
    {
        public ProfileStyles()
        {
            // Loads the styles declared in XAML; without it the dictionary stays empty.
            InitializeComponent();
        }
    }
}
