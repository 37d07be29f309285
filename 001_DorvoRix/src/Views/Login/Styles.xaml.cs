using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// The styles are written in C# only, so a ResourceDictionary Source="Styles.xaml" resolves to this class.
[assembly: XamlResourceId("DorvoRix.Views.Login.Styles.xaml", "Views/Login/Styles.xaml", typeof(DorvoRix.Views.Login.Styles))]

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
