/*
 * Code-behind for a list cell whose whole layout is defined in its compiled XAML.
 */
using DorvoRix.Models.DTOs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorvoRix.Extensions;

namespace DorvoRix.Views.Profile.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VehicleLicenseItemTemplate : ViewCell
	{
		public VehicleLicenseItemTemplate ()
		{
			// Builds the cell's views from XAML; named elements are null before this call.
			InitializeComponent ();
		}
	}
}
