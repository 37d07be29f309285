using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.WalkThrough
{
    /// <summary>
    /// First-run introduction: the slides of WalkThroughViewModel in a rotator, with Skip and
    /// Next, both ending on the login page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkThroughPage : ContentPage
    {
        public WalkThroughPage()
        {
            // Creates the view model declared in the XAML, so the rotator binds its slides at once.
            InitializeComponent();
        }
    }
}
