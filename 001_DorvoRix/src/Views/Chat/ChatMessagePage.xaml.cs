using DorvoRix.ViewModels.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Chat
{
    /// <summary>
    /// Live chat with the call centre over the chat WebSocket.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatMessagePage : ContentPage
    {
        public ChatMessagePage()
        {
            InitializeComponent();
            // The view model connects when it is created and sends the chat request.
            BindingContext = new ChatMessageWsClientViewModel();
        }
    }
}
