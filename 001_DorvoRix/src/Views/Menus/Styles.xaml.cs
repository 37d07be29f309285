using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Menus
{
     [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.PreserveAttribute(AllMembers = true)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the styles declared in the XAML into this dictionary.
            InitializeComponent();
        }
    }
}
