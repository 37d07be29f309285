using DorvoRix.ViewModels.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Chat
{
    /// <summary>
    /// The transcript of one past chat, passed as JSON under "model" by the recent-chat list.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatMessageViewPage : ContentPage
    {
        private readonly ChatMessageHistoryDetailViewModel _viewModel;

        public ChatMessageViewPage()
        {
            InitializeComponent();
            // Set before navigation completes, so the "model" query reaches the view model.
            BindingContext = _viewModel = new ChatMessageHistoryDetailViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_viewModel.ChatMessageDetails.Count == 0)
            {
                _viewModel.LoadChatDetailsCommand.Execute(null);
            }
        }
    }
}
