/*
 * Turns a chat conversation passed in during Shell navigation into a list of messages that a chat
 * screen can bind to. Shell hands the "model" query value to ChatDetailString, which URL-unescapes
 * it and deserializes it into a ChatDetail. Later, LoadChatDetailsCommand rebuilds
 * ChatMessageDetails from that object and sets ProfileName from its sender. Because of this,
 * ChatDetailString must be set before the load command runs.
 */
using DorvoRix.Models.Chat;
using DorvoRix.Models.DTOs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Chat
{
    /// <summary>
    /// Preserve keeps every member from being stripped by the linker, since the bindings reach them
    /// by reflection. QueryProperty copies the navigation query parameter "model" into
    /// ChatDetailString.
    /// </summary>
    [Preserve(AllMembers = true)]
    [QueryProperty("ChatDetailString", "model")]
    public class ChatMessageHistoryDetailViewModel : BaseViewModel
    {
        #region Member variables

        private string _chatDetailString;
        /// <summary>
        /// Filled only by the ChatDetailString setter and read by GenerateMessageDetails, so it
        /// stays null until a "model" value arrives.
        /// </summary>
        private ChatDetail _chatDetail;
        private Command profileCommand;
        private Command makeVoiceCall;
        private Command makeVideoCall;
        private Command menuCommand;
        private Command showCamera;
        private Command sendAttachment;
        private Command sendCommand;
        private Command backCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Get-only and created once in the constructor, then refilled in place, so bound views
        /// keep observing the same instance.
        /// </summary>
        public ObservableCollection<ChatMessage> ChatMessageDetails { get; }
        public Command LoadChatDetailsCommand { get; }
        private bool isLoading = false;
        private string profileName;
        /// <summary>
        /// Default avatar shown until ProfileImage is assigned.
        /// </summary>
        private string profileImage = App.BaseImageUrl + "ProfileImage3.png";
        private string newMessage;

        #endregion

        #region Constructor

        public ChatMessageHistoryDetailViewModel()
        {
            MakeVoiceCall = new Command(VoiceCallClicked);
            MakeVideoCall = new Command(VideoCallClicked);
            MenuCommand = new Command(MenuClicked);
            ShowCamera = new Command(CameraClicked);
            SendAttachment = new Command(AttachmentClicked);
            SendCommand = new Command(SendClicked);
            BackCommand = new Command(BackButtonClicked);
            ProfileCommand = new Command(ProfileClicked);
            // The async lambda lets the command start the load; Command does not await it, so
            // callers get control back before the messages arrive.
            LoadChatDetailsCommand = new Command(async () => await ExecuteLoadChatDetailsCommand());
            ChatMessageDetails = new ObservableCollection<ChatMessage>();
        }

        #endregion

        #region Methods

        public bool IsLoading
        {
            get => isLoading;
            set
            {
                if (isLoading == value)
                    return;
                isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        public string ProfileName
        {
            get => profileName;
            set
            {
                // Ordinal comparison raises a change only for an exact character difference, so
                // "Ann" to "ann" notifies but setting the same string again does not.
                if (string.Equals(profileName, value, StringComparison.Ordinal)) return;
                profileName = value;
                OnPropertyChanged(nameof(ProfileName));
            }
        }

        public string ProfileImage
        {
            get => profileImage;
            set
            {
                if (string.Equals(profileImage, value, StringComparison.Ordinal)) return;
                profileImage = value;
                OnPropertyChanged(nameof(ProfileImage));
            }
        }

        public string NewMessage
        {
            get => newMessage;
            set
            {
                if (string.Equals(newMessage, value, StringComparison.Ordinal)) return;
                newMessage = value;
                OnPropertyChanged(nameof(NewMessage));
            }
        }

        public ChatDetail ChatDetailProfile
        {
            get => _chatDetail;
            set
            {
                if (Equals(_chatDetail, value)) return;
                SetProperty(ref _chatDetail, value);
            }
        }

        public string ChatDetailString
        {
            get => _chatDetailString;
            set
            {
                if (string.Equals(_chatDetailString, value, StringComparison.Ordinal)) return;

                // Reverses percent-encoding from the query string, so "%7B%22" becomes {" before
                // JSON parsing.
                var chatDetailJson = Uri.UnescapeDataString(value);
                // Assigns the backing field directly, so bindings on ChatDetailProfile get no
                // change notification. Deserialization runs on the thread pool and this line
                // blocks until it finishes.
                _chatDetail = Task.Run(() => JsonConvert.DeserializeObject<ChatDetail>(chatDetailJson)).Result;

                // With no argument, the notification is raised for ChatDetailString via the caller
                // member name.
                OnPropertyChanged();
            }
        }

        async Task ExecuteLoadChatDetailsCommand()
        {
            // Uses the inherited IsBusy flag, not this class's IsLoading.
            IsBusy = true;

            try
            {
                // Clearing first makes a repeat load replace the messages instead of appending.
                // GenerateItems builds the full list before any Add, so if it throws, the catch
                // leaves the collection empty rather than half filled.
                ChatMessageDetails.Clear();
                var items = await GenerateItems();
                foreach (var item in items)
                {
                    ChatMessageDetails.Add(item);
                }   
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on both success and failure, so the busy indicator is always turned off.
                IsBusy = false;
            }
        }

        public void OnAppearing()
        {
        }

        #endregion

        #region Commands

        public Command ProfileCommand
        {
            get => profileCommand;
            set
            {
                if (Equals(profileCommand, value)) return;
                profileCommand = value;
                OnPropertyChanged();
            }
        }

        public Command MakeVoiceCall
        {
            get => makeVoiceCall;
            set
            {
                if (Equals(makeVoiceCall, value)) return;
                makeVoiceCall = value;
                OnPropertyChanged();
            }
        }

        public Command MakeVideoCall
        {
            get => makeVideoCall;
            set
            {
                if (Equals(makeVideoCall, value)) return;
                makeVideoCall = value;
                OnPropertyChanged();
            }
        }

        public Command MenuCommand
        {
            get => menuCommand;
            set
            {
                if (Equals(menuCommand, value)) return;
                menuCommand = value;
                OnPropertyChanged();
            }
        }

        public Command ShowCamera
        {
            get => showCamera;
            set
            {
                if (Equals(showCamera, value)) return;
                showCamera = value;
                OnPropertyChanged();
            }
        }

        public Command SendAttachment
        {
            get => sendAttachment;
            set
            {
                if (Equals(sendAttachment, value)) return;
                sendAttachment = value;
                OnPropertyChanged();
            }
        }

        public Command SendCommand
        {
            get => sendCommand;
            set
            {
                if (Equals(sendCommand, value)) return;
                sendCommand = value;
                OnPropertyChanged();
            }
        }

        public Command BackCommand
        {
            get => backCommand;
            set
            {
                if (Equals(backCommand, value)) return;
                backCommand = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Chat Message Details

        async Task<List<ChatMessage>> GenerateItems()
        {
            return await GenerateMessageDetails();
        }

        async Task<List<ChatMessage>> GenerateMessageDetails()
        {
            var currentTime = DateTime.Now;

            var chatMessageDetails = new List<ChatMessage>();

            System.Globalization.CultureInfo ci =
                new System.Globalization.CultureInfo("en-ZA");

            // Updates the bound ProfileName as a side effect. If no ChatDetail was deserialized,
            // this throws, and the caller's catch swallows it.
            ProfileName = ChatDetailProfile.SenderName;

            foreach (var msg in ChatDetailProfile.ChatDetails.Messages)
            {
                var messageType = msg.MessageType;
                var sentAtTime = msg.MessageSentAt;
                // DateTime.Parse reads the text with the current thread culture. One unparseable
                // timestamp throws and abandons the whole list.
                var sentAt = DateTime.Parse(sentAtTime);

                // IsReceived is true only when MessageType equals "A" exactly, so "a", null or any
                // other value counts as a sent message.
                var chatMessage = new ChatMessage
                {
                    Message = ReplaceBRwithNewline(msg.Message),
                    Time = sentAt.AddHours(0),
                    IsReceived = messageType == "A"
                };
                chatMessageDetails.Add(chatMessage);
            }
            
            return chatMessageDetails;
        }

        #endregion

        #region Message Operations

        void VoiceCallClicked(object obj)
        {
        }

        void VideoCallClicked(object obj)
        {
        }

        void MenuClicked(object obj)
        {
        }

        void CameraClicked(object obj)
        {
        }

        void AttachmentClicked(object obj)
        {
        }

        void SendClicked(object obj)
        {
        }

        void BackButtonClicked(object obj)
        {
        }

        void ProfileClicked(object obj)
        {
        }

        /// <summary>
        /// Replaces four exact spellings of the line-break tag with Environment.NewLine; for
        /// example "Hi&lt;br/&gt;there" becomes "Hi" and "there" on separate lines. Matching is
        /// case-sensitive, so "&lt;BR/&gt;" and "&lt;br&gt;" stay as they are, and a null message
        /// makes Regex.Replace throw.
        /// </summary>
        public string ReplaceBRwithNewline(string txtVal)
        {
            Regex regex = new Regex(@"(<br />|<br/>|</ br>|</br>)");
            return regex.Replace(txtVal, Environment.NewLine);
        }
        #endregion
    }
}
