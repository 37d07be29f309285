/*
 * Resource dictionary filled from compiled XAML, with all members kept from linker removal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Account
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Adds the XAML-declared entries; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
