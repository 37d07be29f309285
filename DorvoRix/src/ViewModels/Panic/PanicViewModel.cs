/*
 * View model for the emergency screen. It loads the client's products from a JSON preference into
 * Products and opens a detail page for a tapped product by passing that product as escaped JSON in
 * the route. It also owns one WebSocket client. When connected, the client runs a background
 * receive loop that parses each text chunk as a MessageDTO and adds it to Messages on the main
 * thread. SendMessage sends typed text as JSON and is enabled only while the socket is open and
 * text is present. UpdateCanSend and the MessageText setter refresh that state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Http.Headers;
using DorvoRix.Features.Api.Panic;
using DorvoRix.Features.Location;
using DorvoRix.Models.Products;
using DorvoRix.Views.Panic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using System.Text;
using DorvoRix.Features.Logging;
using DorvoRix.Features.Settings;
using DorvoRix.Models.DTOs;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using Xamarin.Essentials;

namespace DorvoRix.ViewModels.Panic
{
    public class PanicViewModel : BaseViewModel
    {
        /// <summary>
        /// One socket per instance, shared by the receive loop, SendMessageAsync and IsConnected.
        /// The token from cts is passed to connect, receive and send.
        /// </summary>
        readonly ClientWebSocket client;
        readonly CancellationTokenSource cts;

        Command<string> sendMessageCommand;
        private ObservableCollection<MessageDTO> messages;
        private ObservableCollection<ProductModel> products;
        private string messageText;

        public Command LoadProductsCommand { get; set; }
        /// <summary>
        /// Each of these resolves from DependencyService on every read. Geolocation and panic fall
        /// back to new instances when nothing is registered. Logging has no fallback, so callers
        /// use ?.
        /// </summary>
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();
        public IGeolocationService GeolocationService => DependencyService.Get<IGeolocationService>() ?? new GeolocationService();
        public IPanicService PanicService => DependencyService.Get<IPanicService>() ?? new PanicService();

        public PanicViewModel()
        {
            Title = "Emergency";
            
            client = new ClientWebSocket();
            cts = new CancellationTokenSource();
            messages = new ObservableCollection<MessageDTO>();
            Products = new ObservableCollection<ProductModel>();
            LoadProductsCommand = new Command(async () => await ExecuteLoadItemsCommand());
            ProductSelectedCommand = new Command(ProductClicked);
        }

        async Task ExecuteLoadItemsCommand()
        {
            // This guard stops a second load, such as a repeated refresh, from clearing and
            // refilling Products while the first is still running.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                Products.Clear();
                var items = await GetProducts();
                foreach (var item in items) {
                    Products.Add(item);
                }

                // Only an empty result changes NoRecordVisable. A non-empty load leaves it as it
                // was.
                if (items.Count == 0) {
                    NoRecordVisable = true;
                }
            }
            catch (Exception ex)
            {
                // Failures such as malformed JSON in the preference are logged. Products keeps
                // whatever was added before the error.
                LoggingService?.Debug($"{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        static async Task<List<ProductModel>> GetProducts() {
            // A missing key returns the empty default, which produces an empty list instead of a
            // parse attempt.
            string clientProducts = Preferences.Get("ClientProductList", "");
            
            if(!string.IsNullOrEmpty(clientProducts)) {
                return JsonConvert.DeserializeObject<List<ProductModel>>(clientProducts);
            }
            return new List<ProductModel>();
        }

        public ICommand OpenWebSocketCommand { get; }
        public ICommand ProductSelectedCommand { get; set; }

        /// <summary>
        /// Computed from the socket state on each read. It raises no notification by itself;
        /// UpdateCanSend raises it.
        /// </summary>
        public bool IsConnected => client.State == WebSocketState.Open;

        /// <summary>
        /// Created on first read. UpdateCanSend can also create it with the same delegates, so
        /// whichever runs first builds it.
        /// </summary>
        public Command SendMessage => sendMessageCommand ?? (sendMessageCommand = new Command<string>(SendMessageAsync, CanSendMessage));
        
        public ObservableCollection<MessageDTO> Messages => messages;

        public string MessageText
        {
            get => messageText;
            set
            {
                if (string.Equals(messageText, value, StringComparison.Ordinal))
                    return;
                messageText = value;
                OnPropertyChanged();
                // Raises CanExecuteChanged so the bound control re-runs CanSendMessage with the
                // new text.
                sendMessageCommand.ChangeCanExecute();
            }
        }

        public ObservableCollection<ProductModel> Products
        {
            get => products;
            set
            {
                if (Equals(products, value))
                    return;
                products = value;
                OnPropertyChanged();
            }
        }

        async void ConnectToServerAsync()
        {
            // 0 is used when no user id is stored. The id is appended as text with no separator,
            // so an id of 42 gives WebsocketUri followed directly by 42.
            var userId = Preferences.Get("UserId", 0);
            await client.ConnectAsync(new Uri($"{DefaultSettings.WebsocketUri}{userId}"), cts.Token);
            UpdateCanSend();
            
            // LongRunning asks for a dedicated thread. StartNew with an async lambda returns
            // Task<Task>, so this await finishes when the lambda first yields, not when the loop
            // ends.
            await Task.Factory.StartNew(async() =>
            {
                try
                {
                    while (client.State == WebSocketState.Open)
                    {
                        // A fresh 4096-byte buffer is used per outer pass. A message longer than
                        // that arrives over several ReceiveAsync calls, and each chunk is decoded
                        // and parsed on its own.
                        var segment = new ArraySegment<byte>(new byte[4096]);
                        
                        WebSocketReceiveResult result;
                        do
                        {
                            result = await client.ReceiveAsync(segment, cts.Token);
                            // On a close frame the close is acknowledged and the inner loop exits.
                            // The state is then no longer Open, so the outer loop ends too.
                            if (result.MessageType == WebSocketMessageType.Close)
                            {
                                await client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                                break;
                            }
                            
                            // Offset is 0 for a segment over a whole array, so this copies the
                            // first result.Count bytes. A 120-byte frame yields bytes 0 to 119.
                            var messageBytes = segment.Skip(segment.Offset).Take(result.Count).ToArray();
                            
                            var utf8String = Encoding.UTF8.GetString(messageBytes);

                            try
                            {
                                var msgDTOObj = JsonConvert.DeserializeObject<MessageDTO>(utf8String);
                                
                                // The receive loop runs off the UI thread, and the bound
                                // collection must change on the main thread.
                                Device.BeginInvokeOnMainThread(() => Messages.Add(msgDTOObj));

                            }
                            catch (Exception e)
                            {
                                
                                // A chunk that is not valid MessageDTO JSON is logged to the
                                // console and skipped, and receiving continues.
                                Console.WriteLine("Invalide message format. " + e.Message);
                            }
                        } while (!result.EndOfMessage);
                    }
                }
                finally
                {
                    // A closed or dropped socket disables sending.
                    Device.BeginInvokeOnMainThread(UpdateCanSend);
                }
            }, cts.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        async void SendMessageAsync(string message)
        {
            // Name and UserId both carry the stored user id as text, "0" when none is stored. The
            // timestamp is device local time.
            var msg = new MessageDTO
            {
                Name = Preferences.Get("UserId", 0).ToString(),
                MessagDateTime = DateTime.Now,
                Text = message,
                UserId = Preferences.Get("UserId", 0).ToString(),
            };
            
            var serialisedMessage = JsonConvert.SerializeObject(msg);
            var byteMessage =  Encoding.UTF8.GetBytes(serialisedMessage);
            var segmnet = new ArraySegment<byte>(byteMessage);
            // endOfMessage true sends the whole JSON as a single text message.
            await client.SendAsync(segmnet, WebSocketMessageType.Text, true, cts.Token);
            // Going through the setter re-evaluates can-execute, which disables sending until new
            // text is typed.
            MessageText = string.Empty;
        }

        bool CanSendMessage(string message)
        {
            return IsConnected && !string.IsNullOrEmpty(message);
        }
        
        private async void ProductClicked(object obj)
        {
            
            // The command parameter is expected to be the list view's tap event args. Tapped data
            // that is not a ProductModel is ignored.
            var item = obj as Syncfusion.ListView.XForms.ItemTappedEventArgs;
             
            var productModel = item.ItemData as ProductModel;
            if(productModel == null) return;

            // EscapeDataString keeps characters such as &, = and ? inside the JSON from splitting
            // the query string. Task.Run moves serialization off the UI thread.
            var jsonStr = await Task.Run(() => Uri.EscapeDataString(JsonConvert.SerializeObject(productModel)));

            await Shell.Current.GoToAsync($"PanicItemPage?model={jsonStr}");

        }
        void UpdateCanSend()
        {
            OnPropertyChanged(nameof(IsConnected));
            // Ensures a command exists to notify, even if the view has not read SendMessage yet.
            sendMessageCommand ??= new Command<string>(SendMessageAsync, CanSendMessage);
            sendMessageCommand.ChangeCanExecute();
            Console.WriteLine($"Websocket state {client.State}");
        }
    }
}
