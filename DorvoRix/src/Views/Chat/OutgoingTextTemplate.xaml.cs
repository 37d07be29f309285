/*
 * Code-behind for a ViewCell whose content comes entirely from its XAML, which is compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Chat
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutgoingTextTemplate : Xamarin.Forms.ViewCell
	{
		public OutgoingTextTemplate()
		{
			// Without this call the cell shows nothing.
			InitializeComponent();
		}
	}
}
