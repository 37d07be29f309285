/*
 * A NavigationPage whose size changes can be switched off, so while the flag is set it keeps its
 * current layout when given a new size.
 */
using Xamarin.Forms;

namespace DorvoRix.Extensions
{
    public class CustomNavigationPage : NavigationPage
    {
        private bool _ignoreLayoutChange = false;

        public CustomNavigationPage() : base() { }

        public CustomNavigationPage(Page root) : base(root) { }

        public bool IgnoreLayoutChange
        {
            get
            {
                return _ignoreLayoutChange;
            }

            set
            {
                // Setting the same value again returns early, so PropertyChanged fires only when
                // the flag really changes.
                if (_ignoreLayoutChange == value)
                    return;

                _ignoreLayoutChange = value;
                OnPropertyChanged(nameof(IgnoreLayoutChange));
            }
        }
    
        protected override void OnSizeAllocated(double width, double height)
        {
            // When the flag is set the base call is skipped, so child pages are not laid out again
            // for the new width and height.
            if (!IgnoreLayoutChange)
                base.OnSizeAllocated(width, height);
        }
    }
}
