using Xamarin.Forms;

namespace DorvoRix.Views.Profile.Templates
{
    /// <summary>
    /// One vehicle licence in the scan page's list, built in code: the series name, the licence
    /// number and a "next" arrow, over a separator, laid out as VehicleLicenseItemTemplate. The
    /// binding context is a VehicleLicenseDTO; the styles come from the page's ProfileStyles.
    /// </summary>
    public class VehicleCardScanTemplateView : ContentView
    {
        public VehicleCardScanTemplateView()
        {
            var grid = new Grid
            {
                Padding = new Thickness(30, 16),
                ColumnSpacing = 16,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            grid.Children.Add(CreateBoundLabel("SeriesName"), 0, 0);
            grid.Children.Add(CreateBoundLabel("LicenceNumber"), 1, 0);

            var next = new Label { HorizontalOptions = LayoutOptions.End };
            next.SetDynamicResource(StyleProperty, "CommonProfileIconLabelStyle");
            next.SetDynamicResource(Label.TextProperty, "Next");
            grid.Children.Add(next, 2, 0);

            var separator = new BoxView();
            separator.SetDynamicResource(StyleProperty, "SeparatorStyle");

            var layout = new StackLayout();
            layout.Children.Add(grid);
            layout.Children.Add(separator);
            Content = layout;
        }

        private static Label CreateBoundLabel(string path)
        {
            var label = new Label { FontFamily = "OpenSans-Regular", FontSize = 12 };
            label.SetDynamicResource(StyleProperty, "CommonProfileLabelStyle");
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
