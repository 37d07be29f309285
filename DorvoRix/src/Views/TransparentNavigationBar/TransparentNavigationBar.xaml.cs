/*
 * A Shell that can show one given page as its content, and can skip its own layout pass while
 * IgnoreLayoutChange is set.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.TransparentNavigationBar
{
    public partial class TransparentNavigationBar : Shell
    {
        private bool _ignoreLayoutChange = false;

        public TransparentNavigationBar()
        {
            InitializeComponent();
        }

        public TransparentNavigationBar(Page root)
        {
            InitializeComponent();
            // The page is wrapped in a ShellContent so that the shell shows it.
            Items.Add(new ShellContent { Content = root });
        }

        public bool IgnoreLayoutChange
        {
            get => _ignoreLayoutChange;
            set
            {
                // Setting the same value returns early, so change notification fires only on a
                // real change.
                if (_ignoreLayoutChange == value)
                    return;

                _ignoreLayoutChange = value;
                OnPropertyChanged(nameof(IgnoreLayoutChange));
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // While set, the base size allocation is skipped, so children are not laid out for the
            // new width and height.
            if (!IgnoreLayoutChange)
            {
                base.OnSizeAllocated(width, height);
            }
        }
    }
}
