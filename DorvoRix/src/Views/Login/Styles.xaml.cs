using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Login
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        /// <summary>
        /// Public parameterless constructor lets markup create this dictionary by type.
        /// </summary>
        public Styles()
        {
            // Loads the styles that the login pages and entries look up.
            InitializeComponent();
        }
    }
}
