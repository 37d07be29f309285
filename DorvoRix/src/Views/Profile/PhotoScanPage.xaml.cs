/*
 * Code-behind for a Xamarin.Forms page laid out in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoScanPage : ContentPage
    {
        public PhotoScanPage()
        {
            // Builds the XAML-declared controls; must run before they are used.
            InitializeComponent();
        }
    }
}
