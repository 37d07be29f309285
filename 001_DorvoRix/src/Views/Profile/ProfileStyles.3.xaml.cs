using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;


namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class ProfileStyles : ResourceDictionary
    {
#pragma warning disable

        public ProfileStyles()
        {
            // Loads the styles from the markup; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
