/*
 * Code-behind for a Xamarin.Forms chat page whose layout comes from XAML compiled at build time.
 */
using DorvoRix.ViewModels.Chat;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Chat
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatPage : ContentPage
    {
        public ChatPage()
        {
            // Builds the XAML-declared controls; anything touching named elements must come after
            // this call.
            InitializeComponent();
        }
    }
}
