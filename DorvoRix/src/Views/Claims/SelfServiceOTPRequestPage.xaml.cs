using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims
{
    [Preserve(AllMembers = true)]
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
	public partial class SelfServiceOTPRequestPage : ContentPage
	{
        public SelfServiceOTPRequestPage ()
		{
            // Builds the XAML layout, which also creates the page's view model.
            InitializeComponent ();
		}
	}
}
