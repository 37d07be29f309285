/*
 * Code-behind for a XAML-defined resource dictionary, compiled ahead of time, with all members
 * kept from linker trimming.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class ClaimFormStyles : ResourceDictionary
    {
        public ClaimFormStyles()
        {
            // Fills this dictionary with the resources declared in its XAML; without this call it
            // stays empty.
            InitializeComponent();
        }

    }
}
