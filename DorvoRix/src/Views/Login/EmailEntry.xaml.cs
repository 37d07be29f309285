/*
 * A Xamarin.Forms content view whose layout is defined in compiled XAML, with its members kept by
 * the linker.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Border;


namespace DorvoRix.Views.Login
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[Preserve(AllMembers = true)]
	public partial class EmailEntry : ContentView
	{
		public EmailEntry ()
		{
			// Builds the XAML-declared child elements, so they exist only after this call.
			InitializeComponent ();
		}
	}
}
