/*
 * Backs a license scan results page with bindable success and error icon file names and a done
 * command that pops the current page off the Shell navigation stack. Setters ignore unchanged
 * values and otherwise raise change notifications, so bound views refresh only on real changes.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.Profile
{
    /// <summary>
    /// Bindings reach these members only by reflection, so the linker is told to keep them all.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class LicenseScanResultsViewModel : BaseViewModel
    {
        private string successIcon;
        private string errorIcon;
        private ICommand doneTappedCommand;
        public ICommand DoneTappedCommand
        {
            get { return doneTappedCommand; }
            set
            {
                if (Equals(doneTappedCommand, value))
                    return;

                doneTappedCommand = value;
                OnPropertyChanged();
            }
        }
        public LicenseScanResultsViewModel()
        {
            SuccessIcon = "Checked.png";
            ErrorIcon = "Error.png";
            DoneTappedCommand = new Command(GoToProfile);
        }

        /// <summary>
        /// The command parameter is ignored, and the method returns to whichever page is below this
        /// one.
        /// </summary>
        async void GoToProfile(object obj)
        {
            await Shell.Current.Navigation.PopAsync();
        }

        #region Properties
       
        public string SuccessIcon
        {
            get { return successIcon; }
            set
            {
                // The comparison is ordinal and case-sensitive, so "checked.png" replacing
                // "Checked.png" counts as a change and notifies.
                if (string.Equals(successIcon, value, StringComparison.Ordinal))
                    return;

                successIcon = value;
                OnPropertyChanged();
            }
        }
        public string ErrorIcon
        {
            get { return errorIcon; }
            set
            {
                if (string.Equals(errorIcon, value, StringComparison.Ordinal))
                    return;

                errorIcon = value;
                OnPropertyChanged();
            }
        }

        #endregion
    }
}
