/*
 * Loads a compiled XAML resource dictionary of styles, with members kept from linker trimming.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Password
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Fills this dictionary from its XAML; without this call it stays empty.
            InitializeComponent();
        }

    }
}
