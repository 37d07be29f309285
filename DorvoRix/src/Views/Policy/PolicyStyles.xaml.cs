/*
 * Backs a XAML-defined resource dictionary, compiling its markup at build time and keeping all
 * members from linker removal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Policy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class PolicyStyles : ResourceDictionary
    {
        public PolicyStyles()
        {
            // Fills the dictionary with the entries declared in the paired XAML markup.
            InitializeComponent();
        }


    }
}
