/*
 * Backs the chat landing screen: it sets the header and background image paths and wires buttons
 * that navigate through Shell routes. The constructor assigns the live chat, history and
 * notifications commands; Edit, ViewAll and MediaImage are not assigned here, and each command
 * setter raises a change only when the new value differs.
 */
using DorvoRix.Models.Chat;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Chat
{
    [Preserve(AllMembers = true)]
    public class ChatViewModel : BaseViewModel
    {

        private string headerImagePath;
        private string backgroundImage;
        private Command liveChatCommand;
        private Command chatHistoryCommand;
        private Command appNotificationsCommand;
        private Command editCommand;
        private Command viewAllCommand;
        private Command mediaImageCommand;

        public ChatViewModel(
            )
        {
            #region Set Binding Properties

            // The header file name is read from app settings by key and prefixed with the image
            // base URL.
            HeaderImagePath = App.BaseImageUrl + AppSettingsManager.Settings["HeaderBackgroundVisualElement"];
            // Only the file name is stored; the getter adds the base URL.
            BackgroundImage = "Sky-Image.png";

            LiveChatCommand = new Command(LiveChatClicked);
            ChatHistoryCommand = new Command(ChatHistoryClicked);
            AppNotificationsCommand = new Command(AppNotificationsClicked);

            #endregion
        }

        #region Public Properties
        public string HeaderImagePath
        {
            get
            {
                return headerImagePath;
            }
            set
            {
                if (!string.Equals(headerImagePath, value, StringComparison.Ordinal))
                {
                    headerImagePath = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The getter prefixes App.BaseImageUrl on every read, while the setter stores and compares
        /// the bare value, so assign file names only. Writing back a value read from here would
        /// prefix the base URL twice.
        /// </summary>
        public string BackgroundImage
        {
            get { return App.BaseImageUrl + backgroundImage; }
            set
            {
                if (string.Equals(backgroundImage, value, StringComparison.Ordinal))
                    return;

                backgroundImage = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Each command setter compares with Object.Equals and skips the notice when the same
        /// instance is assigned again.
        /// </summary>
        public Command LiveChatCommand { get => liveChatCommand; set {
                if (Object.Equals(liveChatCommand, value))
                    return;

                liveChatCommand = value;
                OnPropertyChanged(nameof (LiveChatCommand));
            }
        }

        public Command ChatHistoryCommand { get => chatHistoryCommand;
            set {
                if (Object.Equals(chatHistoryCommand, value))
                    return;

                chatHistoryCommand = value;
                OnPropertyChanged(nameof (ChatHistoryCommand));
            }
        }

        public Command AppNotificationsCommand { get => appNotificationsCommand; 
            set {
                if (Object.Equals(appNotificationsCommand, value))
                    return;

                appNotificationsCommand = value;
                OnPropertyChanged(nameof (AppNotificationsCommand));
            }
        }

        public Command EditCommand { get => editCommand;
            set {
                if (Object.Equals(editCommand, value))
                    return;

                editCommand = value;
                OnPropertyChanged(nameof (EditCommand));
            }
        }

        public Command ViewAllCommand { get => viewAllCommand;
            set {
                if (Object.Equals(viewAllCommand, value))
                    return;

                viewAllCommand = value;
                OnPropertyChanged(nameof (ViewAllCommand));
            }
        }

        public Command MediaImageCommand { get => mediaImageCommand;
            set {
                if (Object.Equals(mediaImageCommand, value))
                    return;

                mediaImageCommand = value;
                OnPropertyChanged(nameof (MediaImageCommand));
            }
        }
        #endregion

        #region Click Events

        /// <summary>
        /// Navigates by Shell route name, so "ChatMessagePage" must be registered as a route and
        /// Shell.Current must exist when the button is pressed.
        /// </summary>
        private async void LiveChatClicked(object obj)
        {
            await Shell.Current.GoToAsync("ChatMessagePage");
        }

        /// <summary>
        /// Uses the same route-based navigation, this time to the recent chats page.
        /// </summary>
        private async void ChatHistoryClicked(object obj)
        {
            await Shell.Current.GoToAsync("RecentChatPage");
        }

        /// <summary>
        /// AppNotificationsCommand runs this handler, which completes at once with no effect.
        /// </summary>
        private async void AppNotificationsClicked(object obj)
        {

        }

        private void EditButtonClicked(object obj)
        {

        }

        private void ViewAllButtonClicked(object obj)
        {

        }

        private void MediaImageClicked(object obj)
        {

        }

        #endregion

    }
}
