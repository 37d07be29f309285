/*
 * Code-behind for a XAML resource dictionary that is compiled at build time and whose members are
 * all preserved from linking.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.WalkThrough
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the resources declared in the paired XAML; without this call the dictionary
            // stays empty.
            InitializeComponent();
        }
    }
}
