/*
 * Runs a chat screen over a WebSocket. The constructor creates the client, the cancellation source
 * and the commands, then starts connecting and queues a greeting message. ConnectToServerAsync
 * connects and refreshes the connection-dependent bindings. It then starts a background loop that
 * turns each received text chunk into an incoming ChatMessage on the UI thread, and finally sends
 * the pending text and records it as outgoing. SendClicked either sends on the open socket or
 * swaps in a new client and goes through ConnectToServerAsync again. The client field, the
 * cancellation source and ChatMessageInfo are the state these paths share.
 */
using DorvoRix.Features.Logging;
using DorvoRix.Features.Settings;
using DorvoRix.Models.Chat;
using DorvoRix.Models.DTOs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Chat
{
    /// <summary>
    /// Preserve with AllMembers keeps every member through the Xamarin linker, so properties and
    /// commands reached only through XAML bindings by reflection are not stripped from release
    /// builds.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ChatMessageViewModel: BaseViewModel
    {
        /// <summary>
        /// Not readonly, because SendClicked replaces it with a fresh ClientWebSocket when the
        /// current one is not open. IsConnected and every send and receive read whichever instance
        /// is current.
        /// </summary>
        private ClientWebSocket client;
        /// <summary>
        /// One token source is created in the constructor and passed to every connect, receive and
        /// send call, including those made on replacement clients.
        /// </summary>
        private readonly CancellationTokenSource cts;

        private readonly string username;
                
        private string profileIdValue;
        private string profileName = "Call Centre";        
        private string profileImage = App.BaseImageUrl + "ProfileImage3.png";

        private ObservableCollection<MessageDTO> messages;

        private ObservableCollection<ChatMessage> chatMessageInfo = new ObservableCollection<ChatMessage>();

        public ILoggingService loggingService => DependencyService.Get<ILoggingService>();
        
        public ObservableCollection<MessageDTO> Messages
        {
            get => messages;
        }
        
        public ICommand OpenWebSocketCommand { get; }

        string messageText;

        /// <summary>
        /// The private and public properties share profileIdValue, so a change through either one
        /// raises ProfileId for the bindings.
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

        /// <summary>
        /// The constructor and SendClicked both call this fire-and-forget method, so they return
        /// before the connection exists. The pending message is sent and recorded only if the
        /// socket reaches the Open state. When it does not, the method returns early and the text
        /// is neither sent nor added to the chat.
        /// </summary>
        private async void ConnectToServerAsync(string newmessage)
        {           
            // Connect to chat room through the websocket
            try
            {
                // When no user id has been stored, the literal "invalid" is appended to the
                // configured base URI instead.
                string userIdNumber = Preferences.Get("UserIdNumber", "invalid");
                var websocketUri = DefaultSettings.WebsocketUri;
                await client.ConnectAsync(new Uri( websocketUri + userIdNumber), cts.Token);
                await client.ConnectAsync(new Uri("wss://echo.websocket.org"), cts.Token);
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
                loggingService?.Debug($"{exc}");
            }                        
            // The state is read after the try block, so a failed connect (already logged) falls
            // through to the Open check below.
            var state = client.State;
            // Runs even on failure, so IsConnected and the send command's CanExecute reflect the
            // new state in the UI.
            RaisePropertyChanged();
            if (state != WebSocketState.Open)
                return;

            // process messages received from the server
            await Task.Factory.StartNew(async () =>
            {
                // StartNew with an async lambda returns a Task whose result is the inner task.
                // Awaiting the outer one resumes as soon as the lambda reaches its first await,
                // not when this loop ends. That is why the send below runs while the loop keeps
                // receiving.
                while (true)
                {
                    WebSocketReceiveResult result;

                    try
                    {
                        // Each ReceiveAsync fills at most these 4096 bytes. A frame longer than
                        // that arrives over several iterations of the do loop, and each chunk
                        // becomes its own chat entry.
                        var message = new ArraySegment<byte>(new byte[4096]);
                        do
                        {
                            result = await client.ReceiveAsync(message, cts.Token);

                            if (result.Count > 0)
                            {
                                // This segment wraps a fresh array, so its Offset is 0 and the
                                // line simply takes the first result.Count bytes that were filled.
                                var messageBytes = message.Skip(message.Offset).Take(result.Count).ToArray();
                                string rawMessage = System.Text.Encoding.UTF8.GetString(messageBytes);
                                string cleanMessage = rawMessage;
                                // Strips the first and last characters, matching the quotes around
                                // a JSON string literal. For example, the received text "hi" with
                                // quotes becomes hi. Escapes inside the string are left as they
                                // are.
                                cleanMessage = cleanMessage.Remove(0, 1);
                                cleanMessage = cleanMessage.Remove(cleanMessage.Length - 1, 1);

                                try
                                {
                                    // The receive loop runs on a pool thread, and ChatMessageInfo
                                    // is bound to the UI, so the Add is marshalled to the main
                                    // thread. The surrounding catch covers only scheduling; an
                                    // exception inside the queued Add runs later and is not caught
                                    // here.
                                    Device.BeginInvokeOnMainThread(() => ChatMessageInfo.Add(new ChatMessage()
                                    {
                                        Message = cleanMessage,
                                        Time = DateTime.Now,
                                        IsReceived = true
                                    }));
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Invalide message format. " + ex.Message);
                                }
                            }
                        }
                        while (!result.EndOfMessage);
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine(exc);
                        // Rethrowing ends the loop and faults the inner task, which nothing
                        // awaits.
                        throw;
                    }
                }
            }, cts.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);

            //Send message to the server
            SendMessageAsync(newmessage);
            // This adds the outgoing entry to the ChatMessageInfo collection.
            MessageInfo(newmessage);

        }

        //serialise messages
        private async void SendMessageAsync(string mymessage)
        {
            // Serializing a plain string yields a JSON string literal. For example, Hi becomes the
            // quoted text "Hi", with any quotes or backslashes escaped. This mirrors the quote
            // stripping on receive.
            var serialisedMessage = Newtonsoft.Json.JsonConvert.SerializeObject(mymessage);
            var byteMessage = Encoding.UTF8.GetBytes(serialisedMessage);
            var segmnet = new ArraySegment<byte>(byteMessage);
            // The whole payload goes out as one text frame with endOfMessage true, on whatever
            // client is current when the call runs.
            await client.SendAsync(segmnet, WebSocketMessageType.Text, true, cts.Token);
        }

        bool CanSendMessage(string message)
        {
            // The argument is the command parameter, not MessageText. Both an open socket and
            // non-empty text are needed, and whitespace-only text passes.
            return IsConnected && !string.IsNullOrEmpty(message);
        }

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
                OnPropertyChanged("MessageText");
                // Makes bound controls re-query CanSendMessage as the text changes. It has no
                // effect until the SendMessage getter has created the command.
                sendMessageCommand?.ChangeCanExecute();
            }
        }        
        
        /// <summary>
        /// Built lazily on first binding access. RaisePropertyChanged later replaces it with a new
        /// instance and raises SendMessage, so bindings pick up the replacement.
        /// </summary>
        public Command SendMessage => sendMessageCommand ?? (sendMessageCommand = new Command<string>(SendMessageAsync, CanSendMessage));

        Command<string> sendMessageCommand;
        
        #region Constructor

        public ChatMessageViewModel()
        {
            //Implementing the websocket protocol/library
            client = new ClientWebSocket();
            cts = new CancellationTokenSource();

            // Messages is assigned only here and exposed read-only. The chat history the code
            // fills is ChatMessageInfo.
            messages = new ObservableCollection<MessageDTO>();

            MakeVoiceCall = new Command(VoiceCallClicked);
            MakeVideoCall = new Command(VideoCallClicked);
            MenuCommand = new Command(MenuClicked);
            ShowCamera = new Command(CameraClicked);
            SendAttachment = new Command(AttachmentClicked);
            SendCommand = new Command(SendClicked);
            BackCommand = new Command(BackButtonClicked);
            ProfileCommand = new Command(ProfileClicked);

            var message = "Hi, I need some assistance please.";

            // The commands are assigned first so bindings find them. The call is not awaited, so
            // the view model is returned while the connection attempt and the greeting are still
            // pending.
            ConnectToServerAsync(message);
        }

        #endregion Constructor

        #region Properties

        public string ProfileId
        { 
            get
            {
                return profileId;
            }
            set
            {
                // Compares against the public getter, which reads the same backing value as the
                // private property.
                if (string.Equals(ProfileId, value, System.StringComparison.Ordinal))
                    return;
                profileId = value;
                OnPropertyChanged(nameof(ProfileId));
            }
        }

        //Bind the chat page header information to the properties
        public string ProfileName
        {
             
            get
            {
                return profileName;
            }
            set
            {
                if (string.Equals(profileName, value, System.StringComparison.Ordinal))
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
                if (string.Equals(profileImage, value, System.StringComparison.Ordinal))
                    return;
                profileImage = value;
                OnPropertyChanged(nameof(ProfileImage));
            }
        }

        /// <summary>
        /// Computed on every read from the current client, so it is correct only when IsConnected
        /// is raised after a state change, as RaisePropertyChanged does.
        /// </summary>
        public bool IsConnected => client.State == WebSocketState.Open;


        private string newMessage;
        public ObservableCollection<ChatMessage> ChatMessageInfo
        {
            get { return chatMessageInfo; }
            set
            {
                // object.Equals on collections compares references, so only assigning a different
                // instance raises a change.
                if (object.Equals(chatMessageInfo, value))
                    return;

                chatMessageInfo = value;
                OnPropertyChanged("ChatMessageInfo");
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
                if (string.Equals(newMessage, value, System.StringComparison.Ordinal))
                    return;
                newMessage = value;
                OnPropertyChanged("NewMessage");
            }
        }

        #endregion Properties

        #region Commands        

        private Command profileCommand;
        public Command ProfileCommand
        {
            get => profileCommand;
            set
            {
                if (object.Equals(profileCommand, value))
                    return;
                profileCommand = value;
                OnPropertyChanged(nameof(ProfileCommand));
            }
        }

        /// <summary>
        /// Adds the outgoing entry with IsReceived false and the local time. Because it touches a
        /// UI-bound collection, it is called right after the send on the thread that resumed from
        /// the connect.
        /// </summary>
        private void MessageInfo(string mymessage)
        {
            DateTime time = DateTime.Now;
            ChatMessageInfo.Add(new ChatMessage{Message = mymessage, Time = time, IsReceived = false});
        }

        private Command makeVoiceCall;
        public Command MakeVoiceCall
        {
            get => makeVoiceCall;
            set
            {
                if (object.Equals(makeVoiceCall, value))
                    return;
                makeVoiceCall = value;
                OnPropertyChanged(nameof(MakeVoiceCall));
            }
        }

        private void VoiceCallClicked(object obj) 
        {
        }

        private Command makeVideoCall;
        public Command MakeVideoCall
        {
            get => makeVideoCall;
            set
            {
                if (object.Equals(makeVideoCall, value))
                    return;
                makeVideoCall = value;
                OnPropertyChanged(nameof(MakeVideoCall));
            }
        }

        private void VideoCallClicked(object obj)
        {
        }

        private Command menuCommand;
        public Command MenuCommand
        {
            get => menuCommand;
            set
            {
                if (object.Equals(menuCommand, value))
                    return;
                menuCommand = value;
                OnPropertyChanged(nameof(MenuCommand));
            }
        }

        private void MenuClicked(object obj) 
        {
        } 

        private Command showCamera;
        public Command ShowCamera
        {
            get => showCamera;
            set
            {
                if (object.Equals(showCamera, value))
                    return;
                showCamera = value;
                OnPropertyChanged(nameof(ShowCamera));
            }
        }

        private void CameraClicked(object obj) 
        {
        }

        private Command sendAttachment;
        public Command SendAttachment
        {
            get => sendAttachment;
            set
            {
                if (object.Equals(sendAttachment, value))
                    return;
                sendAttachment = value;
                OnPropertyChanged(nameof(SendAttachment));
            }
        }

        private void AttachmentClicked(object obj) 
        {
        }

        private Command sendCommand;
        public Command SendCommand
        {
            get => sendCommand;
            set
            {
                if (object.Equals(sendCommand, value))
                    return;
                sendCommand = value;
                OnPropertyChanged(nameof(SendCommand));
            }
        }

        private void SendClicked(object obj)
        {            
            // Blank or whitespace-only input sends nothing, but the text is still cleared below.
            if (!string.IsNullOrWhiteSpace(NewMessage))
            {
                // When the socket is not open, a new socket is connected, and the reconnect path
                // sends the message itself and records it once connected, so the else branch is
                // skipped.
                if (client.State != WebSocketState.Open)
                {
                    // The replacement client starts unconnected; the old instance is dropped
                    // without being closed.
                    client = new ClientWebSocket();
                    ConnectToServerAsync(NewMessage);
                }
                else
                {
                    SendMessageAsync(NewMessage);
                    // Unlike MessageInfo, this entry leaves IsReceived unset.
                    ChatMessageInfo.Add(new ChatMessage { Message = NewMessage, Time = DateTime.Now });
                }
            }
            
            // Runs on every path, including before the reconnect finishes, because
            // ConnectToServerAsync already received the text as its argument.
            NewMessage = null;
        }

        private Command backCommand;
        public Command BackCommand
        {
            get => backCommand;
            set
            {
                if (object.Equals(backCommand, value))
                    return;
                backCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        #endregion Commands

        public string ReplaceBRwithNewline(string txtVal )
        {
            // Matches exactly four break-tag spellings, case-sensitively. For example, a<br />b
            // becomes a, a platform newline, then b, while <BR> or <br> without a slash are left
            // unchanged. A null argument makes Replace throw ArgumentNullException.
            Regex reg = new Regex("(<br />|<br/>|</ br>|</br>)");
            return reg.Replace(txtVal, System.Environment.NewLine);
        }

        #region Helpers

        private void BackButtonClicked(object obj)
        {
        }

        private void ProfileClicked(object obj)
        {
        }

        private void RaisePropertyChanged()
        {
            OnPropertyChanged(nameof(IsConnected));
            // Creates a new command object instead of reusing the lazy one, and raises SendMessage
            // so bindings attach to it. The ChangeCanExecute call then re-evaluates CanSendMessage
            // against the new IsConnected.
            sendMessageCommand = new Command<string>(SendMessageAsync, CanSendMessage);
            OnPropertyChanged(nameof(SendMessage));
            sendMessageCommand.ChangeCanExecute();
            Console.WriteLine($"Websocket state {client.State}");
        }

        #endregion Helpers
    }
}
