using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatPageStyles : ResourceDictionary
    {
        public ChatPageStyles()
        {
            // Loads the styles declared in the paired XAML; without it the dictionary stays empty.
            InitializeComponent();
        }
    }
}
