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

        /// <summary>
        /// A page taken off the navigation stack is not shown again (opening the chat builds a new
        /// page and view model), so its socket is closed then.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent == null)
                (BindingContext as ChatMessageWsClientViewModel)?._client?.Dispose();
        }
    }
}
