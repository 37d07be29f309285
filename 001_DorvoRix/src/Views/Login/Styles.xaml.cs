using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        /// <summary>
        /// Public parameterless constructor lets markup create this dictionary by type.
        /// </summary>
        public Styles()
        {

        }
    }
}
