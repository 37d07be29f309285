/*
 * A Xamarin.Forms page that binds to a PanicViewModel and loads its products when shown while none
 * are loaded.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorvoRix.ViewModels.Panic;

namespace DorvoRix.Views.Panic
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PanicPage : ContentPage
	{
		PanicViewModel viewModel;

		public PanicPage()
		{
			InitializeComponent();
			BindingContext = viewModel = new PanicViewModel();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Loading only when the list is empty keeps a return to the page from fetching the
			// products again.
			if(viewModel.Products.Count == 0)
            {
				viewModel.LoadProductsCommand.Execute(null);
			}
		}
	}
}
