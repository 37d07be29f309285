using DorvoRix.Controls;
using DorvoRix.ViewModels.Profile;
using DorvoRix.Views.Profile.Templates;
using Syncfusion.XForms.Buttons;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleLicenseScan : ContentPage
    {

        public VehicleLicenseScan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Back is routed through the view model's OnGoBackToDocHome command so navigation returns
        /// to the documents home screen; this assumes BindingContext is a
        /// VehicleLicenseScanViewModel, otherwise the cast yields null and the call throws.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as VehicleLicenseScanViewModel).OnGoBackToDocHome.Execute(null);

            // Returning true marks the back press as handled, so the platform does not also pop
            // the page itself.
            return true;
        }

        /// <summary>
        /// The overlay is fetched from the global DependencyService instance each time the returned
        /// delegate runs, not when the provider is created.
        /// </summary>
        private static Func<object> CreateImageOverlayProvider()
        {
            return () => DependencyService.Get<IPhotoOverlay>(DependencyFetchTarget.GlobalInstance).GetImageOverlay();
        }

        private static DataTemplate CreateLicenseItemTemplate()
        {
            return new DataTemplate(() => new VehicleLicenseItemTemplate());
        }

        private static DataTemplate CreateScanButtonTemplate()
        {
            return new DataTemplate(() =>
            {
                var scanButton = new SfButton
                {
                    StyleId = "ScanVehicleLicenceBtn",
                    Margin = new Thickness(30, 20),
                    Style = (Style)Application.Current.Resources["SfButtonStyleNoGradient"],
                    FontFamily = "OpenSans-Bold",
                    FontSize = 16,
                    Text = "Scan Vehicle License"
                };
                Grid.SetRow(scanButton, 4);
                Grid.SetColumnSpan(scanButton, 2);
                // The command binding is resolved against the item's BindingContext, which must
                // expose ScanImageTappedCommand.
                scanButton.SetBinding(SfButton.CommandProperty, new Binding("ScanImageTappedCommand"));

                var layout = new StackLayout
                {
                    Margin = new Thickness(0, 20)
                };
                layout.Children.Add(scanButton);
                return layout;
            });
        }
    }
}
