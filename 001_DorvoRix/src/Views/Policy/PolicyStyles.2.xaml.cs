using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Policy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyStyles : ResourceDictionary
    {
        /// <summary>
        /// Must be public so XAML merged dictionaries can instantiate it by type.
        /// </summary>
        public PolicyStyles()
        {
            // Loads the styles and glyph keys from the paired XAML file.
            InitializeComponent();
        }
    }
}
