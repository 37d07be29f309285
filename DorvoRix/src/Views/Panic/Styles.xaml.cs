/*
 * Defines a ResourceDictionary subclass whose entries come from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Panic
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the XAML-defined resources into this dictionary.
            InitializeComponent();
        }
    }
}
