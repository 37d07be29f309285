using System.Threading.Tasks;
using Xamarin.Forms;

namespace DorvoRix.Framework
{
    /// <summary>
    /// Shows alerts, confirmations and action sheets over the current main page, on the main
    /// thread whichever thread the caller is on.
    /// </summary>
    public class MessageService : IMessageService
    {
        public Task ShowAsync(string title, string message) =>
            Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert(title, message, "Ok"));

        /// <summary>
        /// True when the user chose "Ok", false for "Cancel".
        /// </summary>
        public Task<bool> ShowCancelAsync(string title, string message) =>
            Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert(title, message, "Ok", "Cancel"));

        public Task<string> ShowActionSheet(string title, string cancel, string destruction = null, string[] buttons = null) =>
            Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayActionSheet(title, cancel, destruction, buttons ?? new string[0]));
    }
}
