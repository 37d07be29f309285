/*
 * Runs a short countdown on screen before it sends an emergency request, and lets the user cancel
 * it first. LoadAsync builds the PanicCountDown target times, starts the Countdown and hooks its
 * Ticked and Completed events. Each tick copies the remaining time into the bound Days, Hours,
 * Minutes, Seconds and Progress properties. On completion it gets the device location, waits one
 * more second, sends the request with the selected Product, and reports the outcome before
 * navigating back. One CancellationTokenSource, created in LoadPanic and cancelled by the tap
 * command, links the cancel gesture to those sending steps.
 */
using System.Threading;
using System.Threading.Tasks;
using DorvoRix.Features.Api.Panic;
using DorvoRix.Features.Location;
using DorvoRix.Models.Panics;
using DorvoRix.Features.Logging;
using DorvoRix.Framework;
using DorvoRix.Models.Common;
using System;
using DorvoRix.ViewModels;
using DorvoRix.Helpers;
using DorvoRix.Models.Products;
using Newtonsoft.Json;
using System.Windows.Input;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;

namespace DorvoRix.ViewModels.Panic
{
    /// <summary>
    /// Shell navigation fills ProductModelString from the escaped "model" query parameter, which is
    /// how the product reaches this view model. It has to arrive before LoadAsync, because
    /// LoadPanic reads Product.ProductName.
    /// </summary>
    [QueryProperty(nameof(ProductModelString), "model")]
    public class PanicCountDownViewModel : BaseViewModel
    {
        private PanicCountDown _panic;
        private Countdown _countdown;

        private int _days;
        private int _hours;
        private int _minutes;
        private int _seconds;
        private double _progress;

        private string _productModelString;
        private ProductModel _productModel;
        private string _labelText;
        private SfPopupLayout _popupLayout;

        private readonly IMessageService _messageService;
        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();
        /// <summary>
        /// Both service properties resolve through DependencyService on every access. When nothing
        /// is registered they fall back to a new concrete instance, so each use may get a different
        /// object.
        /// </summary>
        public IGeolocationService GeolocationService => DependencyService.Get<IGeolocationService>() ?? new GeolocationService();
        public IPanicService PanicService => DependencyService.Get<IPanicService>() ?? new PanicService();

        /// <summary>
        /// LoadPanic creates a new one on every load. The tap command cancels it, and the delay and
        /// send steps in OnCountdownCompleted observe it.
        /// </summary>
        private CancellationTokenSource _cts;

        public PanicCountDownViewModel()
        {
            _messageService = DependencyService.Get<IMessageService>();
            _countdown      = new Countdown();
            _popupLayout = new SfPopupLayout();
            tapCommand = new Command(OnTapCancelGestureRecognizerTapped);
        }

        public PanicCountDown Panic
        {
            get => _panic;
            set
            {
                if ( Equals( _panic, value ) ) return;
                SetProperty( ref _panic, value );
            }
        }

        public ProductModel Product
        {
            get => _productModel;
            set
            {
                if ( Equals( _productModel, value ) ) return;
                SetProperty( ref _productModel, value );
            }
        }

        public string ProductModelString
        {
            get => _productModelString;
            set
            {
                if ( string.Equals( _productModelString, value, StringComparison.Ordinal ) ) return;
                // Decodes the escaped JSON. Any non-empty text, even whitespace only, is passed to
                // the deserializer, while an empty string yields a blank ProductModel.
                string productJson = Uri.UnescapeDataString( value );
                if ( !string.IsNullOrEmpty(productJson) || !string.IsNullOrWhiteSpace(productJson) )
                {
                   // Writes the backing field directly, so PropertyChanged is raised for
                   // ProductModelString only and not for Product.
                   _productModel = Task.Run( () => JsonConvert.DeserializeObject<ProductModel>( productJson ) ).Result;
                }
                else
                {
                    _productModel = new ProductModel();
                }

                OnPropertyChanged(nameof(ProductModelString) );
            }
        }
        public int Days
        {
            get => _days;
            set
            {
                if ( _days == value )
                    return;
                SetProperty( ref _days, value );
            }
        }

        public int Hours
        {
            get => _hours;
            set
            {
                if ( _hours == value )
                    return;
                SetProperty( ref _hours, value );
            }
        }

        public int Minutes
        {
            get => _minutes;
            set
            {
                if ( _minutes == value )
                    return;
                SetProperty( ref _minutes, value );
            }
        }

        public int Seconds
        {
            get => _seconds;
            set
            {
                if ( _seconds == value )
                    return;
                SetProperty( ref _seconds, value );
            }
        }

        public double Progress
        {
            get => _progress;
            set
            {
                if ( _progress == value )
                    return;
                SetProperty( ref _progress, value );
            }
        }

        public string LabelText
        {
            get => _labelText;
            set
            {
               if ( string.Equals( _labelText, value, StringComparison.Ordinal ) ) return;
                SetProperty( ref _labelText, value );
            }
        }

        public ICommand RestartCommand => new Command( Restart );
        public ICommand TapCommand  => tapCommand;
        private ICommand tapCommand;

        public override Task LoadAsync()
        {
            LoadPanic();
            // The countdown targets Panic.Date, which LoadPanic sets five seconds after the
            // current time.
            _countdown.EndDate =  this.Panic.Date;
            _countdown.Start( 1 );
            // UnloadAsync removes exactly these two handlers. Each LoadAsync therefore needs a
            // matching UnloadAsync, or the handlers are attached again and every tick runs twice.
            _countdown.Ticked   += OnCountdownTicked;
            _countdown.Completed += OnCountdownCompleted;
            return base.LoadAsync();
        }
        public override Task UnloadAsync()
        {
            _countdown.Ticked   -= OnCountdownTicked;
            _countdown.Completed -= OnCountdownCompleted;
            return base.UnloadAsync();
        }
        private void OnCountdownTicked()
        {
            Days    = _countdown.RemainTime.Days;
            Hours   = _countdown.RemainTime.Hours;
            Minutes = _countdown.RemainTime.Minutes;
            Seconds = _countdown.RemainTime.Seconds;

            // Progress is the fraction left of the whole span from Creation to Date. With Creation
            // 60 s in the past and Date 5 s ahead, the span is 65 s. So with 5 s remaining
            // Progress is 5/65, about 0.077, and it falls toward 0 as the countdown ends.
            var totalSeconds     = ( this.Panic.Date - this.Panic.Creation ).TotalSeconds;
            var remainingSeconds = _countdown.RemainTime.TotalSeconds;

            Progress = remainingSeconds / totalSeconds;
        }
        
        private async void OnCountdownCompleted()
        {
            try
            {
                // Zeroes the display so the values from the last tick do not stay on screen while
                // the request is being sent.
                Days    = 0;
                Hours   = 0;
                Minutes = 0;
                Seconds = 0;
                Progress = 0;

                LabelText = "SENDING..";
                // Waits for the location lookup before the cancellable delay; cancelling during
                // the lookup only takes effect at the delay.
                var location = await GeolocationService.GetLocation();
                // A cancel tap before or during this delay makes it throw TaskCanceledException.
                // That skips the send and goes straight to the catch block.
                await Task.Delay( TimeSpan.FromSeconds( 1 ), _cts.Token );
                var response = await PanicService.TrySendPanicAsync( location, this.Product, _cts.Token );
                // HandlePanicResponse starts on a pool thread but posts its work back to the main
                // thread, so label changes, dialogs and navigation all happen there.
                await Task.Run(  () => HandlePanicResponse( response ) );
            }
            catch ( TaskCanceledException )
            {
                // Only cancellation is caught. The user is told, the label shows CANCELLED for
                // half a second, and then Shell goes back one level with "..".
                await _messageService.ShowAsync( "24H Assist Emergency", "Your request has been cancelled" );
                LabelText = "CANCELLED";
                await Task.Delay( 500 );
                await Shell.Current.GoToAsync( ".." );
            }
        }
        /// <summary>
        /// True shows SENT for 500 ms and then a confirmation dialog. False shows FAILED TO SEND!
        /// and a retry prompt. Both paths then navigate back one level with "..".
        /// </summary>
        private void HandlePanicResponse( bool response )
        {
            Device.BeginInvokeOnMainThread( async () =>
            {
                if ( response )
                {
                    LabelText = "SENT";
                    await Task.Delay( 500 );
                    await _messageService.ShowAsync( "24H Assist Emergency", "Your request has been sent, one of our call centre agents will contact you" );
                    await Shell.Current.GoToAsync( ".." );
                }
                else
                {
                    LabelText = "FAILED TO SEND!";
                    await _messageService.ShowAsync( "24H Assist Emergency", "Request failed, please try again." );
                    await Shell.Current.GoToAsync( ".." );
                }
            } );
        }
        private void LoadPanic()
        {
            // A new token source per load means a cancel from an earlier visit does not carry over
            // into this countdown.
            _cts = new CancellationTokenSource();
            LabelText = "CANCEL";
            // Date is five seconds from now and Creation is sixty seconds ago. These two times set
            // both the countdown end and the 65-second span used for Progress. Product must
            // already be set, or reading ProductName fails.
            this.Panic = new PanicCountDown
            {
                Picture     = "WhiteOval",
                Date        = DateTime.Now + new TimeSpan(0,0,0,5 ),
                Creation    = DateTime.Now.AddSeconds(-60),
                ProductName = this.Product.ProductName
            };
        }

        private void Restart()
        {
        }

        async void OnTapCancelGestureRecognizerTapped( object sender )
        {
            // Only cancels the shared token. The abort and the CANCELLED message happen in
            // OnCountdownCompleted at its next await that uses the token.
            _cts.Cancel();
            await Task.Delay( 500 );
        }
    }
}
