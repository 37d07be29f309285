/*
 * A Xamarin.Forms view model for a chat screen that talks to a call-centre chat server over a
 * websocket. Loading the chat opens a Websocket.Client connection to DefaultSettings.WebsocketUri
 * with the stored member id appended. It then sends one JSON ChatRequestDTO with the member id,
 * the phone number and, when available, the device location. Incoming frames are handled one at a
 * time: the session id and agent id are taken from the first frames that carry them, and the text
 * part of each message is added to ChatMessageInfo on the UI thread. Outgoing text is sent as
 * session id, the separator and the text, addressed to the captured agent id. It goes out only
 * once both ids are known. The receive pipeline and the send loops share the sessionId, agentId,
 * sendText and sendTestMessage fields.
 */
using Websocket.Client;
using System;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using DorvoRix.Models;
using System.Threading.Tasks;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Chat;
using Xamarin.Essentials;
using DorvoRix.Features;
using System.Linq;
using DorvoRix.Features.Logging;
using Newtonsoft.Json;
using DorvoRix.Features.Location;
using DorvoRix.Features.Settings;
using Xamarin.Forms.Internals;
using System.Threading;
using System.Net.WebSockets;
using System.Reactive.Linq;
using System.Globalization;

namespace DorvoRix.ViewModels.Chat
{
    /// <summary>
    /// Keeps every member from being removed by the Xamarin linker, because bindings reach these
    /// properties only by reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    public sealed class ChatMessageViewModel_WsClient : BaseViewModel
    {
        private readonly IWebsocketClient _client;
        private Command<string> sendMessageCommand;
        private ObservableCollection<MessageDTO> messages;
        private string messageText;
        private ChatRequestDTO _chatRequest;
        private ChatModel _chatModel;
        private string profileIdValue;

        #region Services

        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// Falls back to a new GeolocationService when nothing is registered with the
        /// DependencyService, so the location lookup has an instance to call.
        /// </summary>
        public IGeolocationService GeolocationService => DependencyService.Get<IGeolocationService>() ?? new GeolocationService();

        #endregion

        /// <summary>
        /// Backing accessor for ProfileId; it raises change notifications for both names, so a
        /// binding to either one refreshes.
        /// </summary>
        private string profileId
        {
            get => profileIdValue;
            set
            {
                if (string.Equals(profileIdValue, value, StringComparison.Ordinal))
                    return;

                profileIdValue = value;
                OnPropertyChanged(nameof(ProfileId));
                OnPropertyChanged(nameof(profileId));
            }
        }

        public ObservableCollection<MessageDTO> Messages => messages;

        /// <summary>
        /// Mirrors the library's IsRunning flag, which is true only while the socket is started.
        /// </summary>
        public bool IsConnected => _client.IsRunning;

        public Command LoadChatCommand { get; }

        private string profileName = "Call Centre";
        private string profileImage = $"{App.BaseImageUrl}ProfileImage3.png";

        private string userName = string.Empty;

        private string sessionId = "";
        private string agentId = "";
        /// <summary>
        /// Read once when the view model is created and kept as text; with no stored id the default
        /// 0 gives "0".
        /// </summary>
        private string memberId = Preferences.Get("UserId", 0).ToString();
        /// <summary>
        /// Fallback text used as the sender name when no mobile number has been stored.
        /// </summary>
        private string memberCellPhone = Preferences.Get("UserMobileNumber", "+27 (-)-- ----");

        /// <summary>
        /// Assigned as the websocket client's Name when the connection is built.
        /// </summary>
        private const string ChatChannel = "Halo";
        /// <summary>
        /// Splits the session id from the text inside a Message payload; for example "17--;--Hello"
        /// splits into "17" and "Hello".
        /// </summary>
        private const string chatMessageSeparator = @"--;--";

        private string newMessage;
        private string recievedText = "";
        private string sendText = "";

        /// <summary>
        /// When set, each handled incoming frame is followed by one SendTestChatMessage call; the
        /// send resets it to false, so it fires at most once per setting.
        /// </summary>
        private bool sendTestMessage = false;

        private ObservableCollection<ChatMessage> chatMessageInfo = new ObservableCollection<ChatMessage>();

        public ChatMessageViewModel_WsClient()
        {
            // The load command is what starts the websocket connection; nothing connects until it
            // runs.
            LoadChatCommand = new Command(async () => await ExecuteLoadChatCommand());
            messages = new ObservableCollection<MessageDTO>();
            SendCommand = new Command(SendClicked);
            var userIdNumber = Preferences.Get("UserIdNumber", "invalid");
            var memberId = Preferences.Get("UserId", 0);

            var chatUri = $"{DefaultSettings.WebsocketUri}{memberId}";

            _chatRequest = new ChatRequestDTO();

            var echoChatUri = DefaultSettings.EchoWebsocketUri;
            var chatUrl = DefaultSettings.UseProductionWebsocketUri ? chatUri : echoChatUri;
            var url = new Uri(chatUrl);
        }

        public Command SendCommand
        {
            get => _sendCommand;
            set
            {
                if (Equals(_sendCommand, value))
                    return;

                _sendCommand = value;
                OnPropertyChanged(nameof(SendCommand));
            }
        }

        private Command _sendCommand;

        public Command BackCommand
        {
            get => _backCommand;
            set
            {
                if (Equals(_backCommand, value))
                    return;

                _backCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        private Command _backCommand;

        public string MessageText
        {
            get
            {
                return messageText;
            }
            set
            {
                if (string.Equals(messageText, value, StringComparison.Ordinal))
                    return;

                messageText = value;
                OnPropertyChanged(nameof(MessageText));
                // Lets a send command re-evaluate whether it can run as the text changes; the
                // null-conditional call does nothing while sendMessageCommand is null.
                sendMessageCommand?.ChangeCanExecute();
            }
        }

        public string NewMessage
        {
            get
            {
                return newMessage;
            }
            set
            {
                if (string.Equals(newMessage, value, StringComparison.Ordinal))
                    return;

                newMessage = value;
                OnPropertyChanged(nameof(NewMessage));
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
                // Compares through the getter, which returns the same backing value that profileId
                // holds.
                if (string.Equals(ProfileId, value, StringComparison.Ordinal))
                    return;

                profileId = value;
                OnPropertyChanged(nameof(ProfileId));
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
                if (string.Equals(profileName, value, StringComparison.Ordinal))
                    return;

                profileName = value;
                OnPropertyChanged(nameof(ProfileName));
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
                if (string.Equals(profileImage, value, StringComparison.Ordinal))
                    return;

                profileImage = value;
                OnPropertyChanged(nameof(ProfileImage));
            }
        }

        public ObservableCollection<ChatMessage> ChatMessageInfo
        {
            get
            {
                return chatMessageInfo;
            }

            set
            {
                if (Equals(chatMessageInfo, value))
                    return;

                chatMessageInfo = value;
                OnPropertyChanged(nameof(ChatMessageInfo));
            }
        }

        public ChatRequestDTO ChatRequest
        {
            get => _chatRequest;
            set
            {
                if (Equals(_chatRequest, value))
                {
                    return;
                }

                SetProperty(ref _chatRequest, value);
            }
        }

        public ChatModel ChatSessionModel
        {
            get => _chatModel;
            set
            {
                if (Equals(_chatModel, value))
                {
                    return;
                }

                SetProperty(ref _chatModel, value);
            }
        }

        /// <summary>
        /// Waits one second only when NewMessage has non-whitespace text, then clears NewMessage in
        /// every case.
        /// </summary>
        async void SendClicked(object obj)
        {
            if (!string.IsNullOrWhiteSpace(NewMessage))
            {
                await Task.Delay(1000);
            }

            NewMessage = null;
        }

        /// <summary>
        /// Wraps the connection start in IsBusy. InitWebsocketClientTest is async void, so it
        /// returns to this method at its first await. IsBusy is therefore cleared before the
        /// connection is up, and exceptions thrown after that point do not reach this catch.
        /// </summary>
        async Task ExecuteLoadChatCommand()
        {
            IsBusy = true;

            try
            {
                InitWebsocketClientTest();

            }
            catch (Exception ex)
            {

            }
            finally
            {
                IsBusy = false;
            }
        }

        static readonly ManualResetEvent ExitEvent = new ManualResetEvent(false);

        /// <summary>
        /// Builds and starts the connection in this order: location lookup, client setup,
        /// subscriptions, start, then the single request. The subscriptions are attached before
        /// Start so that the first frames from the server are not missed.
        /// </summary>
        async void InitWebsocketClientTest()
        {
            // The library calls this factory for each socket it opens, reconnects included, so
            // every connection gets a 5-second keep-alive.
            var factory = new Func<ClientWebSocket>(() => new ClientWebSocket
            {
                Options =
                {
                    KeepAliveInterval = TimeSpan.FromSeconds(5),
                }
            });


            var chatUri = $"{DefaultSettings.WebsocketUri}{memberId}";

            var url = new Uri(chatUri);

            bool sendOnce = true;

            // Awaited before the client is created. A null location leaves the request without
            // coordinates but still sends it.
            var location = await GeolocationService.GetLocation();
            var request = new ChatRequestDTO { SentFromID = memberId, SentFromName = memberCellPhone };
            if (location != null)
            {
                // Invariant culture keeps a decimal point whatever the device locale, so -33.9 is
                // never written as "-33,9".
                request.Message.Latitude = location.Latitude.ToString(CultureInfo.InvariantCulture);
                request.Message.Longitude = location.Longitude.ToString(CultureInfo.InvariantCulture);
            }

            IWebsocketClient client = new WebsocketClient(url, factory);
            client.Name = ChatChannel;
            // The client reconnects when no message arrives for 30 seconds, and waits 30 seconds
            // before retrying after a connection error.
            client.ReconnectTimeout = TimeSpan.FromSeconds(30);
            client.ErrorReconnectTimeout = TimeSpan.FromSeconds(30);


            client.ReconnectionHappened.Subscribe(type =>
            {
                Console.WriteLine($"Reconnection happened, type: {type}, url: {client.Url}");
            });

            client.DisconnectionHappened.Subscribe(info =>
            {
                Console.WriteLine($"Disconnection happened, type: {info.Type}");
            });

            // Each frame becomes a deferred async job, and Concat runs them strictly one after
            // another in arrival order. Because every job ends with a 5-second delay, the next
            // frame is handled at least 5 seconds after the previous one began. The empty
            // Subscribe is what activates the pipeline.
            client.MessageReceived.Select(msg =>
                        Observable.FromAsync(
                            async () =>
                            {
                                Console.WriteLine(
                                $"Message received uses 'Observable.FromAsync': {msg}");

                                await Task.Run(async () => await HandleRecievedText(msg));
                                await Task.Delay(5000);

                                // Checked after each frame, so a test message can only go out once
                                // a frame has supplied the session and agent ids.
                                if (sendTestMessage == true)
                                {
                                    await Task.Run(async () => await SendTestChatMessage(client, sendOnce));
                                }
                            }))
                .Concat()
                .Subscribe();

            Console.WriteLine("Starting...");

            await client.Start();


            Console.WriteLine("Started.");

            // Polls until the client reports running, then sends the serialized request once.
            await Task.Run(async () => await SendTestChatRequest(client, request, sendOnce));

            Console.WriteLine("Stopped");
        }

        /// <summary>
        /// Fills in the session id and agent id only while they are empty or "0", so the first
        /// frames that yield values fix them for the rest of the session. It then extracts the
        /// displayable text. Any exception, including one from a helper, is logged and the frame is
        /// dropped.
        /// </summary>
        private async Task HandleRecievedText(ResponseMessage msg)
        {
            Console.WriteLine("HandleRecievedText Started");
            try
            {
                string message = msg.ToString();

                if (string.IsNullOrEmpty(sessionId) || sessionId == "0")
                {
                    await GetChatSessionIdFromMessage(message);
                }

                if (string.IsNullOrEmpty(agentId) || agentId == "0")
                {
                    await GetChatSessionAgentIdFromMessage(message);
                }


                string result = await GetChatMessageFromResponseData(message);

                if (!string.IsNullOrEmpty(result))
                {
                    // The handler runs on a thread-pool thread, so the add to the bound collection
                    // is marshalled to the UI thread.
                    Device.BeginInvokeOnMainThread(() => ChatMessageInfo.Add(new ChatMessage { Message = result, Time = DateTime.Now }));
                }

            }
            catch (Exception e)
            {
                Console.WriteLine("HandleRecievedText Error:" + e.Message);
            }
            Console.WriteLine("HandleRecievedText Ended");
        }

        /// <summary>
        /// Takes SentFromID from the first frame that deserializes while agentId is unset, whoever
        /// sent that frame. A parse exception propagates to HandleRecievedText, which then skips
        /// the text for that frame.
        /// </summary>
        private async Task GetChatSessionAgentIdFromMessage(string message)
        {
            var msgDto = JsonConvert.DeserializeObject<ChatMessageModel>(message);
            if (msgDto != null)
            {
                agentId = msgDto.SentFromID;
            }
        }

        /// <summary>
        /// The waiting notice and ordinary content carry the session id in different positions, so
        /// the raw text is searched for the phrase to choose the parser.
        /// </summary>
        private async Task GetChatSessionIdFromMessage(string message)
        {
            int messageIndex = message.IndexOf("Waiting for call centre agent to respond");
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
        /// The session id is everything before the first separator. A Message with no separator
        /// becomes the session id whole, and a null Message throws inside the try and leaves
        /// sessionId unchanged.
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
                    var messages = msg.Split(new string[] { chatMessageSeparator }, StringSplitOptions.None);
                    sessionId = messages[0];
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetChatSessionIdFromContentMessage Error:" + e.Message);
            }

            Console.WriteLine("GetChatSessionIdFromContentMessage Ended");
        }
        /// <summary>
        /// Requires the phrase to be followed directly by the separator in the raw text; the
        /// session id is then the part after the first separator. For example, "Waiting for call
        /// centre agent to respond--;--17" gives "17". Without the separator, sessionId stays as it
        /// was.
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
                        var messages = msg.Split(new string[] { chatMessageSeparator }, StringSplitOptions.None);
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
        /// For waiting notices it returns the part before the separator, which is the notice text.
        /// Otherwise it returns the part after the first separator; for example, "17--;--Hello"
        /// gives "Hello". JSON that deserializes to null returns the raw text. Text that is not
        /// JSON, or content with no separator, raises an exception that is caught and returns
        /// empty, so nothing is shown.
        /// </summary>
        private async Task<string> GetChatMessageFromResponseData(string message)
        {
            Console.WriteLine("GetChatMessageFromResponseData Started");

            try
            {
                string chatmessage = string.Empty;

                var msgDto = JsonConvert.DeserializeObject<ChatMessageModel>(message);

                if (msgDto != null)
                {
                    var msg = msgDto.Message;
                    var messages = msg.Split(new string[] { chatMessageSeparator }, StringSplitOptions.None);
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
                }

                Console.WriteLine("GetChatMessageFromResponseData Else Ended");
                return chatmessage;
            }
            catch (Exception e)
            {
                Console.WriteLine("GetChatMessageFromResponseData Error:" + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Checks once a second and sends the request on the first check where the shared client is
        /// running. With sendOnce true the loop then ends; a null request ends it without sending.
        /// </summary>
        private async Task SendChatRequest(ChatRequestDTO request, bool sendOnce = true)
        {
            bool sendPing = true;
            while (sendPing == true)
            {
                await Task.Delay(1000);
                if (_client.IsRunning)
                {
                    if (sendOnce == true)
                    {
                        if (request != null)
                        {
                            var jsonString = JsonConvert.SerializeObject(request);
                            _client.Send(jsonString);
                        }

                        sendPing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same polling send as SendChatRequest, but it uses the client passed in, which is the one
        /// InitWebsocketClientTest created.
        /// </summary>
        private async Task SendTestChatRequest(IWebsocketClient client, ChatRequestDTO request, bool sendOnce = true)
        {
            bool sendPing = true;
            while (sendPing == true)
            {
                await Task.Delay(1000);
                if (client.IsRunning)
                {
                    if (sendOnce == true)
                    {
                        if (request != null)
                        {
                            var jsonString = JsonConvert.SerializeObject(request);
                            client.Send(jsonString);
                        }

                        sendPing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Waits one second per pass until the client is running and both agentId and sessionId
        /// hold values other than empty or "0". It then sends a fixed text framed as session id,
        /// separator and text to the agent, and clears sendTestMessage.
        /// </summary>
        private async Task SendTestChatMessage(IWebsocketClient client, bool sendOnce = true)
        {
            bool sendPing = true;
            while (sendPing == true)
            {
                await Task.Delay(1000);
                if (client.IsRunning)
                {
                    if (agentId == "0" || (string.IsNullOrEmpty(agentId)))
                    {
                        continue;
                    }

                    if (sessionId == "0" || (string.IsNullOrEmpty(sessionId)))
                    {
                        continue;
                    }

                    if (sendOnce == true)
                    {

                        sendText = "Hi, I am testing the chat functionality in the app. Thank you and hope you have a good evening further. Much appreciated.";
                        if (!string.IsNullOrEmpty(sendText) || !string.IsNullOrWhiteSpace(sendText))
                        {
                            {
                                var msg = new ChatMessageModel
                                {
                                    Command = "sendChatToAgent",
                                    SentFromID = memberId,
                                    SentFromName = memberCellPhone,
                                    SentTo = agentId,
                                    Message = $"{sessionId}{chatMessageSeparator}{sendText}"
                                };

                                var jsonString = JsonConvert.SerializeObject(msg);
                                Console.WriteLine("You: " + jsonString);
                                client.Send(jsonString);
                                sendText = string.Empty;
                            }
                        }
                        sendPing = false;
                        sendTestMessage = false;
                    }
                }
            }
        }

        /// <summary>
        /// Works like SendTestChatMessage with caller-supplied text, and also appends the sent text
        /// to ChatMessageInfo so the sender sees it. Being async void, it cannot be awaited and its
        /// exceptions do not reach the caller.
        /// </summary>
        private async void SendChatMessage(IWebsocketClient client, string message)
        {
            bool sendOnce = true;
            bool sendPing = true;
            while (sendPing == true)
            {
                await Task.Delay(1000);
                if (client.IsRunning)
                {
                    if (agentId == "0" || (string.IsNullOrEmpty(agentId)))
                    {
                        continue;
                    }

                    if (sessionId == "0" || (string.IsNullOrEmpty(sessionId)))
                    {
                        continue;
                    }

                    if (sendOnce == true)
                    {

                        sendText = message;
                        if (!string.IsNullOrEmpty(sendText) || !string.IsNullOrWhiteSpace(sendText))
                        {
                            {
                                var msg = new ChatMessageModel
                                {
                                    Command = "sendChatToAgent",
                                    SentFromID = memberId,
                                    SentFromName = memberCellPhone,
                                    SentTo = agentId,
                                    Message = $"{sessionId}{chatMessageSeparator}{sendText}"
                                };

                                var jsonString = JsonConvert.SerializeObject(msg);
                                Console.WriteLine("You: " + jsonString);
                                client.Send(jsonString);
                                ChatMessageInfo.Add(new ChatMessage { Message = message, Time = DateTime.Now });
                                sendText = string.Empty;
                            }
                        }
                        sendPing = false;
                        sendTestMessage = false;
                    }
                }
            }
        }

        /// <summary>
        /// Allows sending only while the client is running and the text is non-empty;
        /// whitespace-only text still passes.
        /// </summary>
        private bool CanSendMessage(string message)
        {
            return IsConnected && !string.IsNullOrEmpty(message);
        }
    }
}
