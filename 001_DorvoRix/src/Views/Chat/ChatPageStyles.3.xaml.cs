using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatPageStyles : ResourceDictionary
    {
        public ChatPageStyles()
        {
            // Loads the XAML-defined styles; without it, merging this dictionary adds nothing.
            InitializeComponent();
        }
    }
}
