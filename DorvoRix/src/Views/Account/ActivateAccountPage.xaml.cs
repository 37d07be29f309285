/*
 * Code-behind for a XAML-defined page; its XAML is compiled at build time and the linker keeps all
 * its members.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Account
{
	[Preserve(AllMembers = true)]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActivateAccountPage : ContentPage
	{
		public ActivateAccountPage()
		{
			// Builds the controls declared in the XAML, so named elements are only usable after
			// this call.
			InitializeComponent();
		}
	}
}
