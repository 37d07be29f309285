/*
 * Runs a live chat with a call centre agent over one WebSocket and exposes the conversation for
 * binding. The constructor picks the endpoint, starts the socket and queues an initial chat
 * request, which a background loop sends once the socket is running. Incoming frames are handled
 * one at a time. The session id and agent id are taken from the first frames that carry them, and
 * then the display text is added to ChatMessageInfo. Messages from SendCommand wait until both ids
 * are known, then go out as JSON with the session id in front of the text and are added locally as
 * sent bubbles. The ids sit in shared fields that the receive path writes and the send loops read.
 */
using Websocket.Client;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Net.WebSockets;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using DorvoRix.Models.Chat;
using Newtonsoft.Json;
using System.Timers;
using DorvoRix.Models.DTOs;
using Plugin.DeviceInfo.Abstractions;
using DorvoRix.Features.Logging;
using DorvoRix.Features.Location;
using DorvoRix.Features.Settings;

namespace DorvoRix.ViewModels.Chat
{
    [Preserve(AllMembers = true)]
    public sealed class ChatMessageWsClientViewModel : BaseViewModel
    {
        /// <summary>
        /// Assigned in the constructor once the client is built; IsConnected reads it directly.
        /// </summary>
        public IWebsocketClient _client;

        /// <summary>
        /// Resolved from DependencyService on every read; nothing is cached.
        /// </summary>
        public ILoggingService LoggingService { get => DependencyService.Get<ILoggingService>(); }
        /// <summary>
        /// Falls back to a new GeolocationService whenever no registration is found, so each such
        /// read gives a different instance.
        /// </summary>
        public IGeolocationService GeolocationService { get => DependencyService.Get<IGeolocationService>() ?? new GeolocationService(); }

        private Command<string> sendMessageCommand;
        private ObservableCollection<MessageDTO> messages;
        private string messageText;
        private string profileName = $"{DefaultSettings.ClientNameReplacement} Agent";
        private string profileImage = App.BaseImageUrl + "ProfileImage3.png";
        private string userName = string.Empty;
        /// <summary>
        /// Empty until a received frame supplies it. Empty and "0" both count as unknown, which
        /// makes HandleRecievedText look for it again and keeps the send loops waiting.
        /// </summary>
        private string sessionId = string.Empty;
        /// <summary>
        /// Filled from the SentFromID of a frame handled while it is unknown; the same empty-or-"0"
        /// rule as sessionId applies.
        /// </summary>
        private string agentId = string.Empty;
        /// <summary>
        /// With no stored UserId this reads "0".
        /// </summary>
        private string memberId = Preferences.Get("UserId", 0).ToString();
        private string memberCellPhone = Preferences.Get("UserMobileNumber", "+27 (-)-- ----");
        private string recievedText = string.Empty;
        private string sendText = string.Empty;
        private ChatRequestDTO _chatRequest;
        private ChatModel _chatModel;
        private string _profileId;
        private Command _sendCommand;
        private Command _backCommand;

        /// <summary>
        /// Setting ProfileId goes through here, so one change raises ProfileId from this setter and
        /// again from ProfileId's own setter.
        /// </summary>
        private string profileId { get => _profileId;
            set {
                if (string.Equals(_profileId, value, StringComparison.Ordinal))
                    return;

                _profileId = value;
                OnPropertyChanged(nameof (ProfileId));
                OnPropertyChanged(nameof (profileId));
            }
        }

        /// <summary>
        /// Created in the constructor and exposed read-only; received and sent bubbles are added to
        /// ChatMessageInfo, not here.
        /// </summary>
        public ObservableCollection<MessageDTO> Messages
        {
            get { return messages; }
        }

        /// <summary>
        /// True only while the library reports the socket as connected, not merely started.
        /// </summary>
        public bool IsConnected { get { return _client.IsRunning; } }

        public Command LoadChatCommand { get; }

        private const string ChatChannel = "Halo";
        private bool sendTestMessage = true;
        /// <summary>
        /// Backs the bound conversation list: HandleRecievedText adds received entries and
        /// SendChatMessage adds sent ones.
        /// </summary>
        private ObservableCollection<ChatMessage> chatMessageInfo = new ObservableCollection<ChatMessage>();
        /// <summary>
        /// Splits a frame's Message into session id and text, e.g. "64--;--Hello" gives ["64",
        /// "Hello"].
        /// </summary>
        private const string chatMessageSeparator = "--;--";

        /// <summary>
        /// The constructor starts the socket without waiting for it to connect. The initial chat
        /// request is sent on a background task once the socket is running.
        /// </summary>
        public ChatMessageWsClientViewModel()
        {
            try
            {
                messages = new ObservableCollection<MessageDTO>();
                var myUserIdNumber = Preferences.Get("UserIdNumber", "invalid");
                var myUserId = Preferences.Get("UserId", 0);
                string url = DefaultSettings.WebsocketUri;
                // The member id is appended with no delimiter, so the configured base must already
                // end where the id belongs; a stored UserId of 42 gives the base followed by 42.
                var prodUrl = $"{url}{memberId}";

                _chatRequest = new ChatRequestDTO();

                var echoUrl = DefaultSettings.EchoWebsocketUri;
                var useProductionWebsocketUri = DefaultSettings.UseProductionWebsocketUri;
                // The echo endpoint is used unless the production flag is set; only the production
                // URI carries the member id.
                var websocketUri = (useProductionWebsocketUri) ? prodUrl : echoUrl;

                var uri = new Uri(websocketUri);
                // The library calls this factory for each connect and reconnect, so every socket
                // gets the 5-second keep-alive.
                Func<ClientWebSocket> factory = () => new ClientWebSocket
                {
                    Options =
                    {
                        KeepAliveInterval = TimeSpan.FromSeconds(5)
                    }
                };

                bool sendOnce = true;
                var request = new ChatRequestDTO()
                {
                    SentFromID = this.memberId,
                    SentFromName = this.memberCellPhone
                };
                ChatRequest = request;

                ChatSessionModel = new ChatModel()
                {
                    DeviceLocationLatitude = request.Message.Latitude,
                    DeviceLocationLongitude = request.Message.Longitude,
                    MemberId = request.SentFromID,
                    MemberCellPhone = request.SentFromName,
                };

                // In Websocket.Client, ReconnectTimeout reconnects when nothing is received for 30
                // seconds, and ErrorReconnectTimeout is the wait before retrying after a failed
                // connection.
                var client = new WebsocketClient(uri, factory)
                {
                    Name = ChatChannel,
                    ReconnectTimeout = TimeSpan.FromSeconds(30),
                    ErrorReconnectTimeout = TimeSpan.FromSeconds(30)
                };
                _client = client;

                
                // Reconnections and disconnections are only logged; the session and agent ids are
                // kept across them.
                client.ReconnectionHappened.Subscribe(type =>
                {
                    Console.WriteLine($"Reconnection happened, type: {type}, url: {client.Url}");
                });


                client.DisconnectionHappened.Subscribe(info => Console.WriteLine($"Disconnection happened, type: {info.Type}"));

                // Each frame becomes a deferred task, and Concat runs these tasks strictly one
                // after another, each followed by a 5-second pause. Three frames arriving together
                // are handled at about 0, 5 and 10 seconds plus handling time, so the earliest
                // frames fill the ids before later ones are shown.
                client.MessageReceived.Select(msg =>
                {
                    return Observable.FromAsync(async () =>
                    {
                        Console.WriteLine($"Message received uses 'Observable.FromAsync': {msg}");
                        await Task.Run(() => HandleRecievedText(msg));
                        await Task.Delay(5000);
                    });
                }).Concat().Subscribe();

                Console.WriteLine("Starting...");
                // Not waited for: the calling thread, usually the UI thread, goes on while the
                // connection attempt runs.
                client.Start();
                Console.WriteLine("Started.");
                // Fire-and-forget on the thread pool, so the constructor returns before the socket
                // connects; sendOnce is always true here.
                Task.Run(() => SendChatRequest(client, request, sendOnce));
                // The lambda captures this client, so SendCommand always sends through this one
                // instance.
                SendCommand = new Command(() => SendClicked(client));

                Console.WriteLine("Stopped");
            }
            catch (Exception e)
            {
                // A failure anywhere above, such as a malformed URI in settings, is only logged;
                // the steps after it, including setting SendCommand, do not run.
                Console.WriteLine("chat start exception: " + e.Message);
            }
        }

        public Command SendCommand { get => _sendCommand;
            set {
                if (Object.Equals(_sendCommand, value))
                    return;

                _sendCommand = value;
                OnPropertyChanged(nameof (SendCommand));
            }
        }
        public Command BackCommand { get => _backCommand; set {
                if (Object.Equals(_backCommand, value))
                    return;

                _backCommand = value;
                OnPropertyChanged(nameof (BackCommand));
            }
        }

        public string MessageText
        {
            get
            {
                return messageText;
            }

            set
            {
                // Each real change of the text makes bound controls re-query whether the command
                // can run; nothing happens while the command is null.
                if (!string.Equals(messageText, value, StringComparison.Ordinal))
                {
                    messageText = value;
                    OnPropertyChanged();
                    sendMessageCommand?.ChangeCanExecute();
                }
            }
        }
        private string newMessage;
        public string NewMessage
        {
            get
            {
                return newMessage;
            }

            set
            {
                if (!string.Equals(newMessage, value, StringComparison.Ordinal))
                {
                    newMessage = value;
                    OnPropertyChanged();
                }
            }
        }

        public string ProfileId
        {
            get
            {
                return profileId;
            }

            set
            {
                if (!string.Equals(ProfileId, value, StringComparison.Ordinal))
                {
                    profileId = value;
                    OnPropertyChanged();
                }
            }
        }

        public string ProfileName
        {
            get
            {
                return profileName;
            }

            set
            {
                if (!string.Equals(profileName, value, StringComparison.Ordinal))
                {
                    profileName = value;
                    OnPropertyChanged();
                }
            }
        }

        public string ProfileImage
        {
            get
            {
                return profileImage;
            }

            set
            {
                if (!string.Equals(profileImage, value, StringComparison.Ordinal))
                {
                    profileImage = value;
                    OnPropertyChanged();
                }
            }
        }


        public ObservableCollection<ChatMessage> ChatMessageInfo
        {
            get { return chatMessageInfo; }
            set
            {
                if (object.Equals(chatMessageInfo, value))
                    return;

                chatMessageInfo = value;
                OnPropertyChanged();
            }
        }

        public ChatRequestDTO ChatRequest { get => _chatRequest;
            set
            {
                if (Object.Equals(_chatRequest, value))
                    return;

                SetProperty(ref _chatRequest, value);
            }
        }
        public ChatModel ChatSessionModel
        {
            get => _chatModel;
            set
            {
                if (Object.Equals(_chatModel, value))
                    return;

                SetProperty(ref _chatModel, value);
            }
        }

        /// <summary>
        /// Blank or whitespace input is not sent, but it is still cleared. Non-empty text waits one
        /// second and is then handed to SendChatMessage without waiting for delivery, so the box
        /// clears while the message may still be pending.
        /// </summary>
        private async void SendClicked(IWebsocketClient client)
        {
            if (!String.IsNullOrWhiteSpace(NewMessage))
            {
                await Task.Delay(1000);
                SendChatMessage(client, NewMessage);
            }

            NewMessage = null;
        }

        /// <summary>
        /// Ids are read before the text, so a frame that carries both fills sessionId and agentId
        /// first. Any exception that escapes, such as a non-JSON frame in the agent id step, ends
        /// the handler, and no bubble is added for that frame.
        /// </summary>
        private async Task HandleRecievedText(ResponseMessage msg)
        {
            Console.WriteLine("HandleRecievedText Started");
            try
            {
                var message = msg.ToString();
                
                if (string.IsNullOrEmpty(sessionId) || sessionId == "0")
                {
                    await GetChatSessionIdFromMessage(message);
                }
                
                if (string.IsNullOrEmpty(agentId) || agentId == "0")
                {
                    await GetChatSessionAgentIdFromMessage(message);
                }

                var result = await GetChatMessageFromResponseData(message);

                StringBuilder builder = new StringBuilder(result);
                // Every occurrence of this lowercase phrase is replaced, so the waiting notice
                // shows the client name; other casings are left as they are.
                builder.Replace("call centre", DefaultSettings.ClientNameReplacement);

                var modifiedMessage = builder.ToString();

                // The collection is changed on the UI thread because this code runs on a
                // thread-pool task from the receive pipeline.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // An empty result, such as a Message with nothing after the separator, adds no
                    // bubble.
                    if (!string.IsNullOrEmpty(modifiedMessage))
                    {
                        ChatMessageInfo.Add(new ChatMessage
                        {
                            Message = ReplaceBRwithNewline(modifiedMessage),
                            Time = DateTime.Now,
                            IsReceived = true
                        });
                    }
                });
                
            }
            catch (Exception e)
            {
                Console.WriteLine("HandleRecievedText Error:" + e.Message);
            }
            Console.WriteLine("HandleRecievedText Ended");
        }

        /// <summary>
        /// A null SentFromID leaves agentId null, which still counts as unknown, so the next frame
        /// is tried. Deserialization errors are not caught here and pass up to HandleRecievedText.
        /// </summary>
        private async Task GetChatSessionAgentIdFromMessage(string message)
        {
            var msgDto = JsonConvert.DeserializeObject<ChatMessageModel>(message);
            if (msgDto != null)
            {
                agentId = msgDto.SentFromID;
            }
        }

        private async Task GetChatSessionIdFromMessage(string message)
        {
            // The phrase is searched in the raw JSON text, not only in the Message field, to
            // choose between the two frame layouts.
            int messageIndex = message.IndexOf("Waiting for call centre agent to respond");
            
            // this format message has a waiting part
            if (messageIndex > -1)
            {
                await GetChatSessionIdFromWaitingMessage(message);
            }
            else 
            {
                await GetChatSessionIdFromContentMessage(message);
            }
        }

        /// <summary>
        /// Takes the text before the first separator, e.g. "64--;--Hello" sets sessionId to "64". A
        /// Message with no separator becomes the session id whole, and a null Message throws, which
        /// is only logged.
        /// </summary>
        private async Task GetChatSessionIdFromContentMessage(string message)
        {
            Console.WriteLine("GetChatSessionIdFromContentMessage Started");
            try
            {
                var msgDto = JsonConvert.DeserializeObject<ChatMessageModel>(message);
                if (msgDto != null)
                {
                    var msg = msgDto.Message;

                    // Using a different separator to avoid confusion later in conent.
                    string[] messages = msg.Split(new string[] { chatMessageSeparator }, StringSplitOptions.None);
                    
                    sessionId = messages[0];
                }
            }
            catch(Exception e)
            {
                Console.WriteLine("GetChatSessionIdFromContentMessage Error:"  +e.Message);
            }
            Console.WriteLine("GetChatSessionIdFromContentMessage Ended");
        }

        /// <summary>
        /// Requires the phrase to be followed directly by the separator in the raw text, then takes
        /// the part after the first separator: "Waiting for call centre agent to respond--;--64"
        /// gives "64". If the separator is absent nothing is set, and a later frame tries again.
        /// </summary>
        private async Task GetChatSessionIdFromWaitingMessage(string message)
        {
            Console.WriteLine("GetChatSessionIdFromWaitingMessage Started");
            try
            {
                int indexForResult = message.IndexOf("Waiting for call centre agent to respond--;--");

                if (indexForResult > -1)
                {
                    var msgDto = JsonConvert.DeserializeObject<ChatMessageModel>(message);
                    if (msgDto != null)
                    {
                        var msg = msgDto.Message;
                        // >#--;--<
                        string[] messages = msg.Split(new string[] { chatMessageSeparator }, StringSplitOptions.None);

                        sessionId = messages[1];
                    }
                }

            }
            catch (Exception e)
            {
                Console.WriteLine("GetChatSessionIdFromWaitingMessage Error:" + e.Message);
            }
            Console.WriteLine("GetChatSessionIdFromWaitingMessage Ended");
        }

        /// <summary>
        /// Returns the part to display. For a waiting frame this is the notice before the
        /// separator; otherwise it is the text after the session id, e.g. "64--;--Hello" gives
        /// "Hello". Only that one part is kept, so text after a further separator is dropped. A
        /// frame that deserializes to null is returned raw. A parse failure or a missing separator
        /// returns the exception's message, which the caller then shows like any other text.
        /// </summary>
        private async Task<string> GetChatMessageFromResponseData(string message)
        {
            Console.WriteLine("GetChatMessageFromResponseData Started");
            try {
                string chatmessage = string.Empty;

                // waiting part
                var msgDto = JsonConvert.DeserializeObject<ChatMessageModel>(message);
                if (msgDto != null)
                {
                    var msg = msgDto.Message;

                    string[] messages = msg.Split(new string[] { chatMessageSeparator }, StringSplitOptions.None);

                    int indexForResult = message.IndexOf("Waiting for call centre agent to respond--;--");

                    if (indexForResult > -1)
                    {
                        chatmessage = messages[0];
                    }
                    else
                    {
                        chatmessage = messages[1];
                    }

                    Console.WriteLine("GetChatMessageFromResponseData Ended");
                    return chatmessage;
                }
                else
                {
                    chatmessage = message;
                    Console.WriteLine("GetChatMessageFromResponseData Else Ended");
                    return chatmessage;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetChatMessageFromResponseData Error:" + e.Message);
                return e.Message;
            }
        }

        /// <summary>
        /// Polls once a second until the client is running, then sends the request a single time.
        /// If sendOnce is false the loop keeps polling and never sends. A closed client ends it.
        /// </summary>
        private async Task SendChatRequest(IWebsocketClient client, ChatRequestDTO request, bool sendOnce = true)
        {
            bool sendPing = true;
            while (sendPing && client.IsStarted)
            {
                await Task.Delay(1000);
                if (!client.IsRunning)
                {
                    continue;
                }
                else if (sendOnce)
                {
                    if (request != null)
                    {
                        var jsonString = JsonConvert.SerializeObject(request);
                        client.Send(jsonString);
                        Console.WriteLine($"send Char request: jsonString: {jsonString}");
                    }
                    sendPing = false;
                }
            }
        }

        /// <summary>
        /// Uses the same id gating as SendChatMessage but sends a fixed text. The loop does not
        /// check IsStarted, so it keeps polling every second until the socket runs and both ids are
        /// known, then sends once and clears sendTestMessage.
        /// </summary>
        private async Task SendTestChatMessage(IWebsocketClient client, bool sendOnce = true)
        {
            bool sendPing = true;
            while (sendPing)
            {
                await Task.Delay(1000);
                if (!client.IsRunning)
                {
                    continue;
                }
                else
                {
                    if ((agentId == "0" || string.IsNullOrEmpty(agentId)))
                    {
                        continue;
                    }
                    else if ((sessionId == "0" || string.IsNullOrEmpty(sessionId)))
                    {
                        continue;
                    }
                    else if (sendOnce)
                    {
                        sendText = $"Hi, I am testing the chat functionality in the app. Thank you and hope you have a good evening further. Much appreciated.";

                        // The two checks overlap, so any non-empty string passes, including
                        // whitespace.
                        if (!string.IsNullOrEmpty(sendText) || !string.IsNullOrWhiteSpace(sendText))
                        {
                            //64|--;--|Hi, I am testing the chat again

                            var msg = new ChatMessageModel()
                            {
                                Command = "sendChatToAgent",
                                SentFromID = this.memberId,
                                SentFromName = this.memberCellPhone,
                                SentTo = this.agentId,
                                // need to split this, currently a valid ID in front of it
                                Message = $"{this.sessionId}{chatMessageSeparator}{sendText}"
                            };

                            var jsonString = JsonConvert.SerializeObject(msg);
                            client.Send(jsonString);

                            sendText = string.Empty;
                        }

                        sendPing = false;
                        sendTestMessage = false;
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Polls every second until the socket is running and both ids are known, then sends once.
        /// A message typed before the agent joins is held here until then, and several pending
        /// sends are delivered in no set order. A message still held when the client is closed is
        /// dropped.
        /// </summary>
        private async void SendChatMessage(IWebsocketClient client, string message)
        {
            bool sendOnce = true;
            bool sendPing = true;
            while (sendPing && client.IsStarted)
            {
                await Task.Delay(1000);
                if (!client.IsRunning)
                {
                    continue;
                }
                else
                {
                    // Both ids must be known because the frame names the agent in SentTo and puts
                    // the session id in front of the text.
                    if ((agentId == "0" || string.IsNullOrEmpty(agentId)))
                    {
                        continue;
                    }
                    else if ((sessionId == "0" || string.IsNullOrEmpty(sessionId)))
                    {
                        continue;
                    }
                    else if (sendOnce)
                    {
                        sendText = $"{message}";

                        if (!string.IsNullOrEmpty(sendText) || !string.IsNullOrWhiteSpace(sendText))
                        {
                            //64|--;--|Hi, I am testing the chat again

                            var msg = new ChatMessageModel()
                            {
                                Command = "sendChatToAgent",
                                SentFromID = this.memberId,
                                SentFromName = this.memberCellPhone,
                                SentTo = this.agentId,
                                // need to split this, currently a valid ID in front of it
                                Message = $"{this.sessionId}{chatMessageSeparator}{sendText}"
                            };

                            var jsonString = JsonConvert.SerializeObject(msg);
                            client.Send(jsonString);

                            // The local bubble is added with IsReceived false only after Send is
                            // called, so it appears at least a second after the click.
                            ChatMessageInfo.Add(new ChatMessage
                            {
                                Message = sendText,
                                Time = DateTime.Now,
                                IsReceived = false
                            });

                            sendText = string.Empty;
                        }

                        sendPing = false;
                    }
                }
            }
            return;
        }


        /// <summary>
        /// True only when the socket is connected and the text is non-empty; whitespace-only text
        /// passes.
        /// </summary>
        private bool CanSendMessage(string message)
        {
            return IsConnected && !string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// Turns the four listed break-tag spellings into the platform newline, e.g.
        /// "Hi&lt;br/&gt;there" becomes two lines. Matching is case-sensitive and plain
        /// "&lt;br&gt;" is not listed, so those stay as text.
        /// </summary>
        public string ReplaceBRwithNewline(string txtVal)
        {
            Regex reg = new Regex("(<br />|<br/>|</ br>|</br>)");
            return reg.Replace(txtVal, System.Environment.NewLine);
        }

        private static readonly ManualResetEvent ExitEvent = new ManualResetEvent(false);
    }
}
