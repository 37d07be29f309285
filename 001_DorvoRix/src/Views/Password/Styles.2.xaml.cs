using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Password
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the styles from markup; without it the dictionary stays empty.
            InitializeComponent();
        }

    }
}
