/*
 * A chat-list page that creates its own view model as its binding context and, each time it
 * appears, notifies that model and loads chats only while the list is empty.
 */
using DorvoRix.ViewModels;
using DorvoRix.ViewModels.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class RecentChatPage : ContentPage
    {
        RecentChatViewModel _viewModel;

        public RecentChatPage()
        {
            InitializeComponent();

            // Kept in the field so OnAppearing can reach the same instance the bindings use.
            BindingContext = _viewModel = new RecentChatViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel.OnAppearing();

            // Loading only when ChatItems is empty means returning to the page does not reload
            // existing chats.
            if (_viewModel.ChatItems.Count == 0)
            {
                _viewModel.LoadChatsCommand.Execute(null);
            }
        }
    }
}
