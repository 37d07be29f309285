using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Panic.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the styles from the XAML; without it the dictionary stays empty.
            InitializeComponent();
        }
    }
}
