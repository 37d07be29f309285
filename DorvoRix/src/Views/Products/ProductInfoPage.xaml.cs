/*
 * Xamarin.Forms page that binds a new ProductInfoViewModel and asks it to load data each time the
 * page appears.
 */
using DorvoRix.ViewModels.Product;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Products
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductInfoPage : ContentPage
	{
		ProductInfoViewModel _viewModel = null;

		public ProductInfoPage ()
		{
			InitializeComponent ();
			BindingContext = _viewModel = new ProductInfoViewModel();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();
			var vm = BindingContext as ViewModels.BaseViewModel;
			// Runs on every appearance, so returning to this page reloads its data.
			await vm?.LoadAsync();
		}

	}
}
