/*
 * Builds the list of past chats and sends the user on to a chat page. LoadChatsCommand clears
 * ChatItems and fills it from GetChats. GetChats asks the chat service for the member's or
 * dependant's history, then fetches each chat's detail to get its last message, with HTML line
 * breaks turned into newlines. Setting SelectedItem navigates to ChatMessagePage by id, while
 * ItemSelectedCommand passes the whole ChatDetail as serialized JSON in the route. The voice,
 * video, settings, menu and profile commands are bound to handlers that do nothing.
 */
using DorvoRix.Features.Api.Chat;
using DorvoRix.Models.Chat;
using DorvoRix.Models.DTOs;
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using ItemTappedEventArgs = Syncfusion.ListView.XForms.ItemTappedEventArgs;


namespace DorvoRix.ViewModels.Chat
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class RecentChatViewModel : BaseViewModel
    {

        /// <summary>
        /// Falls back to a new ChatService when none is registered, and is resolved again on each
        /// access.
        /// </summary>
        public IChatService ChatService => DependencyService.Get<IChatService>() ?? new ChatService();

        /// <summary>
        /// Get-only: the same instance is cleared and refilled, so bindings to it keep working.
        /// </summary>
        public ObservableCollection<ChatDetail> ChatItems { get; }
        public Command LoadChatsCommand { get; }
        string searchText;
        public string SearchText { get => searchText; set => SetProperty(ref searchText, value); }

        private ICommand chatSelectedCommand;
        private Command makeVoiceCallCommand;
        private Command makeVideoCallCommand;
        private Command showSettingsCommand;
        private Command menuCommand;
        private Command profileImageCommand;

        private string profileImage = App.BaseImageUrl + "ProfileImage1.png";
        public RecentChatViewModel()
        {
            LoadChatsCommand = new Command(async () => await ExecuteLoadChatsCommand());

            ChatItems = new ObservableCollection<ChatDetail>();


            MakeVoiceCallCommand = new Command(VoiceCallClicked);

            MakeVideoCallCommand = new Command(VideoCallClicked);

            ShowSettingsCommand = new Command(SettingsClicked);

            MenuCommand = new Command(MenuClicked);

            ProfileImageCommand = new Command(ProfileImageClicked);

        }

        public string ProfileImage
        {
            get { return profileImage; }
            set
            {
                if (string.Equals(profileImage, value, StringComparison.Ordinal))
                    return;

                profileImage = value;
                OnPropertyChanged(nameof(ProfileImage));
            }
        }

        public ICommand ChatSelectedCommand
        {
            get => chatSelectedCommand;
            set
            {
                if (Equals(chatSelectedCommand, value))
                    return;

                chatSelectedCommand = value;
                OnPropertyChanged(nameof(ChatSelectedCommand));
            }
        }
        /// <summary>
        /// IsBusy stays true for the whole fetch. Any exception is swallowed, which leaves the list
        /// empty, since it is cleared before the fetch.
        /// </summary>
        async Task ExecuteLoadChatsCommand()
        {
            IsBusy = true;

            try
            {
                // Cleared before the await, so the list shows empty while the fetch is running.
                ChatItems.Clear();
                var items = await GetChats();

                foreach (var item in items)
                {

                    ChatItems.Add(item);

                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The SelectedItem setter ignores an equal value, so resetting to null lets a tap on the
        /// same row navigate again.
        /// </summary>
        public void OnAppearing() => SelectedItem = null;

        ChatDetail _selectedItem;
        public ChatDetail SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value))
                    return;

                SetProperty(ref _selectedItem, value);
                // Navigates on every change; the null set by OnAppearing returns early in the
                // handler.
                OnChatSelectedCommand(value);
            }
        }

        Command itemSelectedCommand;
        async void OnChatSelectedCommand(ChatDetail chat)
        {
            if (chat == null)
                return;

            // This will push the ChatMessagePage onto the navigation stack
            await Shell.Current.GoToAsync($"ChatMessagePage?ProfileId={chat.Id}");


        }

        #region Commands

        public Command MakeVoiceCallCommand
        {
            get => makeVoiceCallCommand;
            set
            {
                if (Equals(makeVoiceCallCommand, value))
                    return;

                makeVoiceCallCommand = value;
                OnPropertyChanged(nameof(MakeVoiceCallCommand));
            }
        }

        public Command MakeVideoCallCommand
        {
            get => makeVideoCallCommand;
            set
            {
                if (Equals(makeVideoCallCommand, value))
                    return;

                makeVideoCallCommand = value;
                OnPropertyChanged(nameof(MakeVideoCallCommand));
            }
        }

        public Command ShowSettingsCommand
        {
            get => showSettingsCommand;
            set
            {
                if (Equals(showSettingsCommand, value))
                    return;

                showSettingsCommand = value;
                OnPropertyChanged(nameof(ShowSettingsCommand));
            }
        }

        public Command MenuCommand
        {
            get => menuCommand;
            set
            {
                if (Equals(menuCommand, value))
                    return;

                menuCommand = value;
                OnPropertyChanged(nameof(MenuCommand));
            }
        }
        public Command ItemSelectedCommand
        {
            get
            {
                // Created on first read and then reused.
                return itemSelectedCommand ?? (itemSelectedCommand = new Command(ItemSelected));
            }
        }

        public Command ProfileImageCommand
        {
            get => profileImageCommand;
            set
            {
                if (Equals(profileImageCommand, value))
                    return;

                profileImageCommand = value;
                OnPropertyChanged(nameof(ProfileImageCommand));
            }
        }

        #endregion

        async void ItemSelected(object selectedItem)
        {
            ItemTappedEventArgs item = selectedItem as ItemTappedEventArgs;
            // A tap whose ItemData is not a ChatDetail returns without navigating.
            ChatDetail chatDetail = item.ItemData as ChatDetail;

            if (chatDetail == null) return;

            string jsonStr = await Task.Run(() =>
            {
                // Escaping keeps the JSON as a single query value; characters such as '&' or '='
                // would otherwise split it.
                return Uri.EscapeDataString(JsonConvert.SerializeObject(chatDetail));
            });

            ShellNavigationState state = Shell.Current.CurrentState;

            // The route is relative to the current Shell location, so the page is pushed onto the
            // current route.
            await Shell.Current.GoToAsync($"{state.Location}/ChatMessageViewPage?model={jsonStr}");
        }


        #region Methods

        void ProfileImageClicked(object obj)
        {

        }

        void VoiceCallClicked(object obj)
        {

        }

        void VideoCallClicked(object obj)
        {

        }

        void SettingsClicked(object obj)
        {

        }

        void MenuClicked(object obj)
        {

        }

        //Populates the chats in the listview
        async Task<List<ChatDetail>> GetChats()
        {
            // A dependant is queried with memberId 0 and the stored DependantId; otherwise the
            // query uses the stored UserId with dependant id 0.
            int memberId = Preferences.Get("UserId", 0);
            int depandantid = 0;
            if (Preferences.Get("isDependant", false))
            {
                depandantid = Preferences.Get("DependantId", 0);
                memberId = 0;
            }


            var chatHistoryList = await ChatService.GetChatHistory(memberId, depandantid);

            List<ChatDetail> chatList = new List<ChatDetail>();

            CultureInfo cultureInfo = new CultureInfo("en-ZA");

            try
            {
                if (chatHistoryList != null)
                {
                    foreach (var chat in chatHistoryList.ChatList)
                    {
                        // Entries whose request id is empty or "0" get no detail fetch and no list
                        // row.
                        if (!string.IsNullOrEmpty(chat.HaloChatRequestID) && chat.HaloChatRequestID != "0")
                        {
                            try
                            {
                                string lastMessageText = string.Empty;
                                // A non-numeric id makes Convert.ToInt32 throw; the inner catch
                                // then skips only this chat.
                                var chatHistoryDetailList = await ChatService.GetChatHistoryDetail(Convert.ToInt32(chat.HaloChatRequestID));

                                if (chatHistoryDetailList != null && chatHistoryDetailList.Messages != null)
                                {
                                    var lastMessage = chatHistoryDetailList.Messages.ToList().LastOrDefault();
                                    // lastMessageText is still empty at this point, so this takes
                                    // the last message's text only when that text is non-empty.
                                    if (lastMessage != null && (!string.IsNullOrEmpty(lastMessage.Message) || !string.IsNullOrWhiteSpace(lastMessageText))) lastMessageText = lastMessage.Message;
                                    if (!string.IsNullOrEmpty(lastMessageText) || !string.IsNullOrWhiteSpace(lastMessageText))
                                    {
                                        lastMessageText = ReplaceBRwithNewline(lastMessageText);
                                    }
                                }
                                else
                                {
                                    // A chat with no detail or no messages still gets a row, with
                                    // an empty message and an empty detail object.
                                    chatHistoryDetailList = new ChatHistoryDetailDTO();
                                }
                                var chatDate = chat.DateString;
                                var chaTime = chat.TimeString;
                                var newtime = chatDate + " " + chaTime;

                                // The date and time strings are joined with a space, parsed in the
                                // device's current culture and formatted again in it. Text that
                                // fails to parse drops this chat through the inner catch.
                                var dateTime = DateTime.Parse(newtime).ToString();

                                ChatDetail chatDetail = new ChatDetail
                                {
                                    ImagePath = App.BaseImageUrl + "ProfileImage2.png",
                                    SenderName = chat.AgentName,
                                    MessageType = "Text",
                                    Message = lastMessageText,
                                    Time = dateTime,
                                    NotificationType = "Received",
                                    ChatDetails = chatHistoryDetailList
                                };

                                chatList.Add(chatDetail);
                            }
                            catch (Exception ex)
                            {
                                Debug.WriteLine("Get chat details error:" + ex?.ToString(), ex);
                                Console.WriteLine("Get chat details error:" + ex?.ToString());
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Debug.WriteLine("Get chat details error:" + ex?.ToString(), ex);
                Console.WriteLine("Get chat details error:" + ex?.ToString());
                Console.WriteLine("Get chat details error message:" + ex.Message);

            }
            // Returns the chats built so far, which may be an empty list if the history is null or
            // a failure occurs.
            return chatList;
        }

        /// <summary>
        /// Matching is case-sensitive and covers only these four forms: "a&lt;br/&gt;b" becomes
        /// "a", a newline, then "b", while "&lt;BR&gt;" and "&lt;br&gt;" are left as they are.
        /// </summary>
        public string ReplaceBRwithNewline(string txtVal)
        {
            System.Text.RegularExpressions.Regex regex =
                new System.Text.RegularExpressions.Regex("(<br />|<br/>|</ br>|</br>)");

            return regex.Replace(txtVal, Environment.NewLine);
        }

        #endregion
    }
}
