/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML.
 */
using DorvoRix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims
{
    public partial class ClaimHistoryPage : ContentPage
    {
        public ClaimHistoryPage()
        {
            // Builds the XAML-declared controls; they are unavailable before this call.
            InitializeComponent();
        }
    }
}
