using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DriversLicenseScan : ContentPage
	{
		public DriversLicenseScan ()
		{
			// Compiled bindings expect a DriversLicenseScanViewModel; none resolve until
			// BindingContext is set.
			InitializeComponent ();
		}
	}
}
