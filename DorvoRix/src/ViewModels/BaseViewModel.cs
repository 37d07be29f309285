using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DorvoRix.Features.Api.Login;
using DorvoRix.Features.Api.Users;
using Xamarin.Forms;

namespace DorvoRix.ViewModels
{
    /// <summary>
    /// Base of the app's view models: change notification, the busy and enabled flags the pages
    /// bind, and the load/unload hooks pages call when they appear and disappear.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        private string title = string.Empty;
        private bool isBusy;
        private bool isEnabled = true;
        private bool noRecordVisable;

        /// <summary>
        /// Resolved on every access, like the services' own lookups.
        /// </summary>
        public IAuthenticationService AuthenticationService => DependencyService.Get<IAuthenticationService>() ?? new AuthenticationService();
        public IUserService UserService => DependencyService.Get<IUserService>() ?? new UserService();

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        /// <summary>
        /// Starts true; view models clear it while a submit runs so the button cannot be pressed
        /// twice.
        /// </summary>
        public bool IsEnabled
        {
            get => isEnabled;
            set => SetProperty(ref isEnabled, value);
        }

        /// <summary>
        /// Set when a list came back empty, so the page can show its "no records" label.
        /// </summary>
        public bool NoRecordVisable
        {
            get => noRecordVisable;
            set => SetProperty(ref noRecordVisable, value);
        }

        public virtual Task LoadAsync() => Task.CompletedTask;

        public virtual Task UnloadAsync() => Task.CompletedTask;

        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs; returns whether it
        /// changed.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Same as SetProperty, for the view models that do not need the result.
        /// </summary>
        protected void SetAndRaisePropertyChangedIfDifferentValues<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            SetProperty(ref field, value, propertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
