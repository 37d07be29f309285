using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimFormStyles : ResourceDictionary
    {
        /// <summary>
        /// Merged into ClaimHistoryPage's resources through its Source reference to
        /// ClaimFormStyles.xaml.
        /// </summary>
        public ClaimFormStyles()
        {
        }
    }
}
