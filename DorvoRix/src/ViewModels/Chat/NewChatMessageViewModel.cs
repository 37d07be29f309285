/*
 * Runs a live chat with an agent over a WebSocket. LoadAsync starts LoadChatProfile, which builds
 * a ChatRequestDTO and a ChatModel from the device location and stored user preferences, connects,
 * and then sends the request. ConnectToServerAsync opens the socket and starts a receive loop.
 * Each incoming message is added to ChatMessageInfo on the main thread, and ChatSessionModel's
 * session and agent ids are filled from the first messages that carry them. Outgoing messages are
 * built from those captured ids, so sending depends on them having arrived. IsConnected and the
 * send command's enabled state follow the socket state.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Net.WebSockets;
using System.Threading;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using DorvoRix.Models.Chat;
using DorvoRix.Models.DTOs;
using DorvoRix.Features.Api.Chat;
using DorvoRix.Features.Location;
using DorvoRix.Features.Settings;
using System.Runtime.CompilerServices;

namespace DorvoRix.ViewModels.Chat
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public sealed class NewChatMessageViewModel : BaseViewModel
    {
        public Features.Logging.ILoggingService LoggingService => DependencyService.Get<Features.Logging.ILoggingService>();
        /// <summary>
        /// Resolved again on each access; when no implementation is registered, a new
        /// GeolocationService is created each time.
        /// </summary>
        public IGeolocationService GeolocationService => DependencyService.Get<IGeolocationService>() ?? new GeolocationService();


        /// <summary>
        /// Replaced by ConnectToServerAsync when it is past the None state, because a
        /// ClientWebSocket instance can only be connected once.
        /// </summary>
        private ClientWebSocket client;
        /// <summary>
        /// Holds the connect under way, so a second caller awaits the same connect instead of
        /// starting another.
        /// </summary>
        private Task connecting;
        /// <summary>
        /// One token source is shared by the connect, the receive loop, its task start and every
        /// send.
        /// </summary>
        private readonly CancellationTokenSource cts;
        private Command<string> sendMessageCommand;
        private ObservableCollection<MessageDTO> messages;
        private string profileName = "Call Centre";
        private string profileImage = App.BaseImageUrl + "ProfileImage3.png";
        /// <summary>
        /// Holds both received entries (IsReceived true) and sent entries, and is bound for
        /// display.
        /// </summary>
        private ObservableCollection<ChatMessage> chatMessageInfo = new ObservableCollection<ChatMessage>();


        /// <summary>
        /// sendMessageCommand is not created here; it comes from the SendMessage getter or from a
        /// completed connect, and the MessageText setter expects one of those to have happened.
        /// </summary>
        public NewChatMessageViewModel()
        {
            client = new ClientWebSocket();
            cts = new CancellationTokenSource();
            this.messages = new ObservableCollection<MessageDTO>();

            SendCommand = new Command(SendClicked);

            _chatRequest = new ChatRequestDTO();

        }


        /// <summary>
        /// Computed from the live socket, so bindings refresh only when ConnectToServerAsync raises
        /// the change explicitly.
        /// </summary>
        public bool IsConnected => client.State == WebSocketState.Open;

        /// <summary>
        /// Created on first read; it is enabled only while the socket is open and the command
        /// parameter is non-empty.
        /// </summary>
        public Command SendMessage => sendMessageCommand ?? (sendMessageCommand = new Command<string>(SendMessageAsync, CanSendMessage));

        public ObservableCollection<MessageDTO> Messages
        {
            get { return this.messages; }
        }

        private Command sendCommand;
        public Command SendCommand
        {
            get => sendCommand;
            set
            {
                if (Equals(sendCommand, value))
                    return;

                sendCommand = value;
                OnPropertyChanged(nameof(SendCommand));
            }
        }

        private Command backCommand;
        public Command BackCommand
        {
            get => backCommand;
            set
            {
                if (Equals(backCommand, value))
                    return;

                backCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        private string messageText;
        public string MessageText
        {
            get { return messageText; }
            set
            {
                if (string.Equals(messageText, value, StringComparison.Ordinal))
                    return;

                messageText = value;
                OnPropertyChanged(nameof(MessageText));

                // Re-queries CanSendMessage, which judges the bound command parameter, so edits to
                // the text can enable or disable sending.
                sendMessageCommand.ChangeCanExecute();
            }
        }

        private string newMessage;
        public string NewMessage
        {
            get { return newMessage; }
            set
            {
                if (string.Equals(newMessage, value, StringComparison.Ordinal))
                    return;

                newMessage = value;
                OnPropertyChanged(nameof(NewMessage));
            }
        }

        private string profileIdValue;
        private string profileId
        {
            get { return profileIdValue; }
            set
            {
                if (string.Equals(profileIdValue, value, StringComparison.Ordinal))
                    return;

                profileIdValue = value;
                OnPropertyChanged(nameof(ProfileId));
                // Raises the change for both the private and public names, so a change made
                // through either one refreshes bindings to ProfileId.
                OnPropertyChanged(nameof(profileId));
            }
        }

        public string ProfileId
        {
            get { return profileId; }
            set
            {
                // Compares through the getter, which reads the same backing field as the private
                // property.
                if (string.Equals(ProfileId, value, StringComparison.Ordinal))
                    return;

                profileId = value;
                OnPropertyChanged(nameof(ProfileId));
            }
        }

        public string ProfileName
        {
            get { return profileName; }
            set
            {
                if (string.Equals(profileName, value, StringComparison.Ordinal))
                    return;

                profileName = value;
                OnPropertyChanged(nameof(ProfileName));
            }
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

        public ObservableCollection<ChatMessage> ChatMessageInfo
        {
            get { return chatMessageInfo; }
            set
            {
                if (Equals(chatMessageInfo, value))
                    return;

                chatMessageInfo = value;
                OnPropertyChanged(nameof(ChatMessageInfo));
            }
        }

        ChatRequestDTO _chatRequest;
        public ChatRequestDTO ChatRequest
        {
            get => _chatRequest;
            set
            {

                if (Equals(_chatRequest, value))
                    return;

                this.SetProperty(ref _chatRequest, value);

            }
        }

        ChatModel _chatModel;
        public ChatModel ChatSessionModel
        {
            get => _chatModel;
            set
            {

                if (Equals(_chatModel, value))
                    return;

                this.SetProperty(ref _chatModel, value);

            }
        }


     

        /// <summary>
        /// LoadChatProfile is async void and is not awaited. The base load therefore finishes
        /// before the location lookup, the connect and the initial request are done, and the caller
        /// never sees their exceptions.
        /// </summary>
        public override Task LoadAsync()
        {
            LoadChatProfile();

            return base.LoadAsync();
        }

        private async void LoadChatProfile()
        {
            // A null location leaves the message's Latitude and Longitude at whatever
            // ChatRequestDTO gives them by default.
            Xamarin.Essentials.Location location = await GeolocationService.GetLocation();
            ChatRequestDTO chatRequestModel = new ChatRequestDTO();

            if (location != null)
            {
                // Invariant culture keeps '.' as the decimal mark whatever the device locale is,
                // for example -26.2 rather than -26,2.
                chatRequestModel.Message.Latitude = location.Latitude.ToString(CultureInfo.InvariantCulture);
                chatRequestModel.Message.Longitude = location.Longitude.ToString(CultureInfo.InvariantCulture);
            }

            // The stored user id is an int with a default of 0, and it is sent as text.
            chatRequestModel.SentFromID = Xamarin.Essentials.Preferences.Get("UserId", 0).ToString();
            chatRequestModel.SentFromName = Xamarin.Essentials.Preferences.Get("UserMobileNumber", "+27 (-)-- ----");

            ChatRequest = chatRequestModel;

            string chatRequestJson = JsonConvert.SerializeObject(chatRequestModel);


            // Copies the location and identity into the session model; the receive loop later
            // fills ChatSessionId and ChatSessionAgentId on it.
            ChatModel chatSessionModel = new ChatModel();
            chatSessionModel.DeviceLocationLatitude = chatRequestModel.Message.Latitude;
            chatSessionModel.DeviceLocationLongitude = chatRequestModel.Message.Longitude;
            chatSessionModel.MemberId = chatRequestModel.SentFromID;
            chatSessionModel.MemberCellPhone = chatRequestModel.SentFromName;
        
            ChatSessionModel = chatSessionModel;

            // The connect must finish first because SendInitalChatRequestAsync writes straight to
            // client. ConnectToServerAsync returns once the receive loop has started, not when
            // that loop ends.
            await Task.Run(() => ConnectToServerAsync());
            await Task.Run(() => SendInitalChatRequestAsync(ChatRequest));
        }


        private async Task ConnectToServerAsync()
        {
            string userIdNumber = Xamarin.Essentials.Preferences.Get("UserIdNumber", "invalid");
            int userId = Xamarin.Essentials.Preferences.Get("UserId", 0);

            // The user id is appended to the base URI. With a base ending in "/" and a user id of
            // 42, the result is that base followed by "42"; when no id is stored, it ends in "0".
            string uriString = String.Format("{0}{1}", DefaultSettings.WebsocketUri, userId);

            // A socket connects once: a connect under way is waited for, and a closed or aborted
            // socket is replaced by a new one.
            if (client.State == WebSocketState.Connecting || client.State == WebSocketState.Open)
            {
                await connecting;
                return;
            }
            // None marks a fresh, unused socket; any other state here (such as Closed or Aborted)
            // needs a new instance before connecting.
            if (client.State != WebSocketState.None)
                client = new ClientWebSocket();

            // Stored before awaiting, so a caller that arrives during the connect sees Connecting
            // and awaits this same task.
            connecting = client.ConnectAsync(new Uri(uriString), cts.Token);
            await connecting;

            OnPropertyChanged("IsConnected");

            // Creates the command here if SendMessage has not been read yet, so the re-query below
            // has something to act on.
            sendMessageCommand ??= new Command<string>(SendMessageAsync, CanSendMessage);
            sendMessageCommand.ChangeCanExecute();

            Console.WriteLine($"Websocket state {client.State}");

            // StartNew with an async lambda yields a Task<Task>, and awaiting it completes at the
            // lambda's first await. LongRunning therefore affects only the start of the loop, and
            // this method returns while the loop keeps reading.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    // Each pass reads one whole message, so the loop ends once a close or a
                    // failure moves the socket out of Open.
                    while (client.State == WebSocketState.Open)
                    {
                        async Task receiveMessages()
                        {
                            // store bytes
                            var bytes = new ArraySegment<byte>(new byte[4096]);
                            WebSocketReceiveResult result;
                            do
                            {
                                result = await client.ReceiveAsync(bytes, cts.Token);
                                // Answers the server's close with a close of its own and returns;
                                // the socket then leaves Open, which ends the outer loop.
                                if (result.MessageType == WebSocketMessageType.Close)
                                {
                                    await client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                                    return;
                                }
                                if (result.Count > 0)
                                {
                                    //The server is sending quotes in the message
                                    var message = bytes.Skip(bytes.Offset).Take(result.Count).ToArray();

                                    string myMessage = System.Text.Encoding.UTF8.GetString(message);

                                    string strMessage = myMessage.Remove(0, 1);
                                    var _count = strMessage.Length;
                                    strMessage = strMessage.Remove(_count - 1, 1);

                                    try
                                    {
                                        // Each id is parsed only while it is still empty, so the
                                        // first message carrying it sets it and later messages do
                                        // not overwrite it. The helpers receive the raw text,
                                        // including its wrapping quotes.
                                        if (ChatSessionModel != null)
                                        {

                                            string chatSessionId = ChatSessionModel.ChatSessionId;
                                            string chatAgentId = ChatSessionModel.ChatSessionAgentId;
                                            if (string.IsNullOrEmpty(chatSessionId))
                                            {
                                                getChatSessionIdFromMessage(myMessage);
                                            }
                                            if (string.IsNullOrEmpty(chatAgentId))
                                            {
                                                getChatSessionAgentIdFromMessage(myMessage);
                                            }

                                        }


                                        // The loop runs off the UI thread, so the bound collection
                                        // is changed on the main thread instead.
                                        Device.BeginInvokeOnMainThread(() => ChatMessageInfo.Add(new ChatMessage
                                        {
                                            Message = myMessage,
                                            Time = DateTime.Now,
                                            IsReceived = true
                                        }));
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine("Invalide message format. " + ex.Message);
                                    }
                                }
                            } while (!result.EndOfMessage);
                        }

                        await receiveMessages();
                    }
                }
                catch (Exception)
                {
                    // Rethrows after the loop fails; the finally below still refreshes the
                    // connection state.
                    throw;
                }
                finally
                {
                    // A closed or dropped socket disables sending.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Runs on the main thread so that bindings to IsConnected and the send
                        // button's enabled state update there.
                        OnPropertyChanged("IsConnected");
                        sendMessageCommand.ChangeCanExecute();
                    });
                }
            }, cts.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Sends the whole serialized request as one text frame (endOfMessage true) on the current
        /// client, which must already be open.
        /// </summary>
        private async Task SendInitalChatRequestAsync(ChatRequestDTO request)
        {
            var serialisedMessage = JsonConvert.SerializeObject(request);
            var byteMessage = Encoding.UTF8.GetBytes(serialisedMessage);
            var segmnet = new ArraySegment<byte>(byteMessage);

            await client.SendAsync(segmnet, WebSocketMessageType.Text, true, cts.Token);

            MessageText = string.Empty;
        }

        //send message to the server
        private async void SendMessageAsync(string message)
        {
            // The body is the session id, then the model's separator, then the text. With a
            // session id of S1 and a separator of "|", "hi" goes out as "S1|hi". SentTo is the
            // captured agent id, and ChatSessionModel must be set before this runs.
            var msg = new SendChatMessageRequestDTO()
            {
                Command = "sendChatToAgent",
                Message = ChatSessionModel.ChatSessionId + ChatSessionModel.ChatMessageSeparator + message,
                SentFromID = Xamarin.Essentials.Preferences.Get("UserId", 0).ToString(),
                SentFromName = Xamarin.Essentials.Preferences.Get("UserMobileNumber", "+27 (-)-- ----"),
                SentTo = ChatSessionModel.ChatSessionAgentId
            };

            var serialisedMessage = JsonConvert.SerializeObject(msg);
            var byteMessage = Encoding.UTF8.GetBytes(serialisedMessage);
            var segmnet = new ArraySegment<byte>(byteMessage);

            await client.SendAsync(segmnet, WebSocketMessageType.Text, true, cts.Token);

            MessageText = string.Empty;
        }

        /// <summary>
        /// Checks the command parameter, not MessageText.
        /// </summary>
        private bool CanSendMessage(string message)
        {
            return IsConnected && !string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// Replaces the whole collection with a single sent entry; the setter raises the change so
        /// bindings pick up the new instance.
        /// </summary>
        private void MessageInfo(string mymessage)
        {
            DateTime currentTime = DateTime.Now;
            ChatMessageInfo = new ObservableCollection<ChatMessage>
            {
                new ChatMessage
                {
                    Message = mymessage,
                    Time = currentTime,
                    IsReceived = false
                }
            };
        }

        /// <summary>
        /// Text that is whitespace only is not sent but is still cleared. SendMessageAsync is async
        /// void, so the entry is added before the send completes, and a failed send does not stop
        /// it being added.
        /// </summary>
        private async void SendClicked(object obj)
        {
            if (!string.IsNullOrWhiteSpace(NewMessage))
            {
                switch (client.State)
                {
                    case WebSocketState.Open:
                        SendMessageAsync(NewMessage);

                        ChatMessageInfo.Add(new ChatMessage
                        {
                            Message = NewMessage,
                            Time = DateTime.Now
                        });
                        break;
                    default:
                        // Reconnects first whenever the socket is not open, including while a
                        // connect is still under way; in that case it awaits that connect.
                        await ConnectToServerAsync();

                        SendMessageAsync(NewMessage);

                        ChatMessageInfo.Add(new ChatMessage
                        {
                            Message = NewMessage,
                            Time = DateTime.Now
                        });
                        break;
                }
            }
            // Cleared on every path, so the input box empties after each click.
            NewMessage = null;
        }

        /// <summary>
        /// Chooses the parser by whether the agent-waiting notice appears anywhere in the raw text.
        /// </summary>
        private async void getChatSessionIdFromMessage(string message)
        {
            var _checkInMessageIndex = message.IndexOf("Waiting for call centre agent to respond");
            if (_checkInMessageIndex > -1)
            {
                getChatSessionIdFromWaitingMessage(message);
                return;
            }
            getChatSessionIdFromContentMessage(message);

        }

        private async void getChatSessionIdFromWaitingMessage(string message)
        {
            string result = message;
            string commandMarker = "\",\"command\"";
            string checkInMessage = "Waiting for call centre agent to respond--;--";
            var _lengthForString = checkInMessage.Length;

            //{"message":"Waiting for call centre agent to respond--;--202311791601839424984--;--Please send your inquiry in the meantime","sentFromID":0,"sentFromName":"","command":"sendChatToUser","sentTo":0}
            var _indexForResult = result.IndexOf("Waiting for call centre agent to respond--;--");
            if (_indexForResult > -1)
            {
                // The wrapping quotes are trimmed before parsing. Message is split on "--;--" and
                // the second piece is the id: "Waiting…--;--X--;--Please…" splits into three
                // pieces, giving "X".
                var _msgDto = JsonConvert.DeserializeObject<SendChatMessageRequestDTO>(message.Trim('"'));
                if (_msgDto != null)
                {
                    var msg = _msgDto.Message;
                    var messages = msg.Split(new string[] { "--;--" }, StringSplitOptions.None);
                    var id = messages[1];

                    ChatSessionModel.ChatSessionId = id;
                }
            }
        }

        /// <summary>
        /// Takes the text between the prefix and the first "--;--" after it. The raw text
        /// "{"message":"abc--;--hi",…}, including its leading quote, gives "abc". If the prefix is
        /// present but no separator follows, the id becomes "0"; if the prefix is absent, the id is
        /// left unchanged.
        /// </summary>
        private async void getChatSessionIdFromContentMessage(string message)
        {
            string result = message;
            string messagePrefix = "\"{\"message\":\"";
            var messagePrefixLength = messagePrefix.Length;
            string separator = "--;--";
            {
                var _indexForResult = result.IndexOf(messagePrefix);
                if (_indexForResult > -1)
                {
                    var _startIndex = _indexForResult + messagePrefixLength;
                    var _endIndex = result.IndexOf(separator, _startIndex);
                    result = _endIndex > -1 ? result.Substring(_startIndex, _endIndex - _startIndex) : string.Empty;
                    if (!string.IsNullOrEmpty(result))
                    {
                        ChatSessionModel.ChatSessionId = result;
                    }
                    else
                    {
                        ChatSessionModel.ChatSessionId = "0";
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when sentFromID is followed by a quoted value in the raw text; the value is
        /// then read from the deserialized DTO rather than sliced from the string.
        /// </summary>
        private async void getChatSessionAgentIdFromMessage(string message)
        {
            string result = message;
            string messagePrefix = "sentFromID\":\"";
            var messagePrefixLength = messagePrefix.Length;
            {
                var _indexForResult = result.IndexOf(messagePrefix);
                if (_indexForResult > -1)
                {
                    var _msgDto = JsonConvert.DeserializeObject<SendChatMessageRequestDTO>(message.Trim('"'));
                    if (_msgDto != null)
                    {
                        ChatSessionModel.ChatSessionAgentId = _msgDto.SentFromID;
                    }
                }
            }
        }
    }
}
