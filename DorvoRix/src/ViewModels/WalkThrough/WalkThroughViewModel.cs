/*
 * Runs a two-slide onboarding rotator. Each slide model holds an image URL built from app
 * settings, a header, body text, a WalkThroughItemPage bound to that model, and the key of a
 * gradient style. Changing SelectedIndex swaps the application-wide "DynamicBackgroundGradient"
 * resource to the style for that slide. NextCommand advances the index until the last slide and
 * then navigates to the login route, while SkipCommand goes there at once. GetWalkThroughView
 * builds the same slides on a worker thread, and LoadWalkThrough assigns them to WalkThroughs
 * while toggling IsBusy.
 */
using DorvoRix.Features.Settings;
using DorvoRix.Models.WalkThrough;
using DorvoRix.Views.WalkThrough;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.ViewModels.WalkThrough
{
    [Preserve(AllMembers = true)]
    public class WalkThroughViewModel : BaseViewModel
    {
        private Command nextCommand;

        public Command SkipCommand { get; }
        public Command NextCommand
        {
            get => nextCommand;
            set
            {
                if (Equals(nextCommand, value))
                    return;
                nextCommand = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<DorvoRix.Models.WalkThrough.WalkThroughModel> walkThroughs;
		private int selectedIndex;

        /// <summary>
        /// Defaults for the bound next-button label and the skip-button visibility.
        /// </summary>
        private string nextButtonText = "NEXT";
        private bool isSkipButtonVisible = true;

        public WalkThroughViewModel()
        {
            SkipCommand = new Command(Skip);
            NextCommand = new Command(Next);
            // Sets the shared background to the first slide's style up front, so it matches index
            // 0 before any selection change.
            Application.Current.Resources["DynamicBackgroundGradient"] = Application.Current.Resources["SfGradientViewStyle"];

            try
            {
                // An exception while building the slides is swallowed here, which leaves
                // WalkThroughs unset.
                WalkThroughs = new ObservableCollection<Models.WalkThrough.WalkThroughModel>{ new Models.WalkThrough.WalkThroughModel
                { 
                    ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["WalkThroughImageOne"],
                    Header = "Customised for you",
                    Content = "The personalised solution for your insurance benefits.",
                    RotatorItem = new WalkThroughItemPage(),
                    DynamicBackgroundGradient = "SfGradientViewStyle"
                },

                new Models.WalkThrough.WalkThroughModel
                {
                    ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["WalkThroughImageTwo"],
                    Header = "Track what matters most",
                    Content = "Locating you and your loved ones in an emergency and deploying swift and accurate help immediately",
                    RotatorItem = new WalkThroughItemPage(),
                    DynamicBackgroundGradient = "SfGradientViewStyleTwo"
                }};
            }
            catch(Exception)
            {
            }

            foreach (var w in WalkThroughs)
            {
                // Each slide page binds to its own model, so the page's bindings resolve against
                // that slide's data.
                w.RotatorItem.BindingContext = w;
            }
        }

        public ObservableCollection<Models.WalkThrough.WalkThroughModel> WalkThroughs
        {
            get { return this.walkThroughs; }
            set
            {
                // Compares references, so assigning a different collection with the same contents
                // still raises the notification.
                if (this.walkThroughs == value) { return; }
                this.walkThroughs = value;
                this.OnPropertyChanged("WalkThroughs");
            }
        }

        public string NextButtonText
        {
            get { return this.nextButtonText; }
            set
            {
                if (this.nextButtonText == value) { return; }
                this.nextButtonText = value;
                this.OnPropertyChanged("NextButtonText");
            }
        }

        public bool IsSkipButtonVisible
        {
            get { return this.isSkipButtonVisible; }
            set
            {
                if (this.isSkipButtonVisible == value) { return; }
                this.isSkipButtonVisible = value;
                this.OnPropertyChanged("IsSkipButtonVisible");
            }
        }

        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set
            {
                if (this.selectedIndex == value) { return; }
                this.selectedIndex = value;
                this.OnPropertyChanged("SelectedIndex");
                // Runs on the main thread, since it changes the application's resources, and is not
                // awaited, so the gradient swap may land after the index change is already shown.
                Device.BeginInvokeOnMainThread(() => ChangeGradient(selectedIndex));
            }
        }


        void ChangeGradient(int selectedIndex)
        {
            // Only indices 0 and 1 are mapped, so any other index, such as 2, leaves the current
            // gradient in place.
            if(selectedIndex == 0)
                Application.Current.Resources["DynamicBackgroundGradient"] = Application.Current.Resources["SfGradientViewStyle"];

            if(selectedIndex == 1)
                Application.Current.Resources["DynamicBackgroundGradient"]= Application.Current.Resources["SfGradientViewStyleTwo"];
        }


        private async void LoadWalkThrough()
        {
            IsBusy = true;

            try
            {
                // ConfigureAwait(false) lets the assignment, its change notification and the
                // finally block run on a thread-pool thread instead of the caller's context.
                WalkThroughs = await GetWalkThroughView().ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        async Task<ObservableCollection<Models.WalkThrough.WalkThroughModel>> GetWalkThroughView()
        {
            // Builds the same slides and bindings as the constructor inside Task.Run, and a
            // failure there yields an empty collection rather than an exception.
            return await Task.Run(()=> {
                try
                {
                    ObservableCollection<Models.WalkThrough.WalkThroughModel> list = new ObservableCollection<Models.WalkThrough.WalkThroughModel>{ new Models.WalkThrough.WalkThroughModel
                    {
                        ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["WalkThroughImageOne"],
                        Header = "Customised for you",
                        Content = "The personalised solution for your insurance benefits.",
                        RotatorItem = new WalkThroughItemPage(),
                        DynamicBackgroundGradient = "SfGradientViewStyle"
                    },

                new Models.WalkThrough.WalkThroughModel
                {
                    ImagePath = App.BaseImageUrl + AppSettingsManager.Settings["WalkThroughImageTwo"],
                    Header = "Track what matters most",
                    Content = "Locating you and your loved ones in an emergency and deploying swift and accurate help immediately",
                    RotatorItem = new WalkThroughItemPage(),
                    DynamicBackgroundGradient = "SfGradientViewStyleTwo"
                }};

                    foreach (var w in list)
                    {
                        w.RotatorItem.BindingContext = w;
                    }

                    return list;
                }
                catch (Exception)
                {
                    return new ObservableCollection<WalkThroughModel>();
                }
                
            });
           

        }

        
        bool ValidateAndUpdateSelectedIndex(int itemCount)
        {
            // Advances while not on the last slide and reports whether the end was reached. With 2
            // slides, index 0 moves to 1 and returns false, then index 1 returns true. With 0
            // slides, 0 < -1 is false and it returns true at once.
            if (SelectedIndex < itemCount - 1)
            {
                SelectedIndex++;
                return false;
            }
            else
            {
                return true;

            }
        }
             

        private async void Skip(object obj)
        {
            // The leading // makes this an absolute Shell route, so the login page replaces the
            // current navigation stack.
            await Shell.Current.GoToAsync("//LoginPage");
        }

        private async void Next(object obj)
        {
            // The command parameter must be the SfRotator itself, and the slide count comes from
            // enumerating its ItemsSource with LINQ Count.
            int itemCount = (obj as Syncfusion.SfRotator.XForms.SfRotator).ItemsSource.Count();

            if (ValidateAndUpdateSelectedIndex(itemCount))
            {
                // Reached only from the last slide. Earlier taps just advance SelectedIndex, which
                // also swaps the gradient.
                MoveToNextPage();
            }
        }

        private async void MoveToNextPage()
        {      
            // Same absolute route as Skip, so finishing the walkthrough and skipping it end in the
            // same place.
            await Shell.Current.GoToAsync("//LoginPage");
        }
    }
}
