using DorvoRix.ViewModels.Profile;
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using DorvoRix.Converters;
using DorvoRix.ViewModels;
using Plugin.DeviceInfo;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.XForms.Buttons;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DriversLicenseScan : ContentPage
    {
        #region Fields

        bool isCaptureing;

        private SfButton SkipButton;
        private SfBusyIndicator busyindicator;
        private StackLayout loadingSection;

        #endregion

        #region Constructors

        public DriversLicenseScan()
        {
            InitializeComponent();


            var scandata = new DocumentScanServices();
            var viewModel = scandata.GetDriversLicenseViewModel();
            BindingContext = viewModel;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the page in code. Every binding resolves against the view model set afterwards in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            Shell.SetNavBarIsVisible(this, true);

            // Title bar
            var titleLabel = new Label
            {
                Text = "Drivers Licenses",
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            SkipButton = new SfButton
            {
                BackgroundColor = Color.Transparent,
                CornerRadius = new Thickness(20),
                FontFamily = "OpenSans-Bold",
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                IsVisible = true,
                Text = "Scan",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 80
            };
            Grid.SetRow(SkipButton, 0);
            SkipButton.SetBinding(SfButton.CommandProperty, "ScanImageTappedCommand");
            SkipButton.SetDynamicResource(SfButton.TextColorProperty, "Gray-White");

            var titleView = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { titleLabel, SkipButton }
            };
            Shell.SetTitleView(this, titleView);

            // Resources
            Resources.Add("Base64StringToImageSourceConverter", new Base64StringToImageSourceConverter());
            var profileStyles = new ResourceDictionary();
            profileStyles.SetAndLoadSource(
                new Uri("ProfileStyles.xaml", UriKind.RelativeOrAbsolute),
                "Views/Profile/ProfileStyles.xaml",
                typeof(DriversLicenseScan).GetTypeInfo().Assembly,
                null);
            Resources.MergedDictionaries.Add(profileStyles);

            var subLabelLineHeight = Device.RuntimePlatform == Device.Android ? 1.25 : -1;

            // Header
            var headerBackground = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 110,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0
            };
            headerBackground.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-White");

            var headerGrid = new Grid
            {
                Margin = new Thickness(0, -100, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            headerGrid.Children.Add(headerBackground);

            // Licenses list
            busyindicator = new SfBusyIndicator
            {
                AnimationType = AnimationTypes.Rectangle,
                ViewBoxWidth = 75,
                ViewBoxHeight = 75,
                EnableAnimation = true,
                Title = "Loading...",
                TitlePlacement = TitlePlacement.None,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            busyindicator.SetDynamicResource(SfBusyIndicator.TextColorProperty, "PrimaryColor");
            busyindicator.SetBinding(SfBusyIndicator.IsBusyProperty, "IsBusy", BindingMode.TwoWay);

            var licensesList = new SfListView
            {
                Margin = new Thickness(0, 0, 0, 24),
                AutoFitMode = AutoFitMode.DynamicHeight,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsScrollBarVisible = false,
                ItemSpacing = new Thickness(0),
                IsStickyHeader = false,
                SelectionBackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.StartAndExpand,
                ItemSize = 50,
                LayoutManager = new GridLayout { SpanCount = 1 },
                ItemTemplate = new DataTemplate(LoadLicenseItemTemplate),
                FooterTemplate = new DataTemplate(LoadLicenseFooterTemplate)
            };
            Grid.SetRow(licensesList, 2);
            Grid.SetColumnSpan(licensesList, 2);
            licensesList.SetValue(Layout.PaddingProperty, new Thickness(0));
            licensesList.SetValue(Grid.ColumnSpacingProperty, 0d);
            licensesList.SetValue(Grid.RowSpacingProperty, 0d);
            licensesList.SetBinding(SfListView.ItemsSourceProperty, "Licenses");
            licensesList.SetBinding(SfListView.TapCommandProperty, "ScanCustomImageTappedCommand");

            var licensesSection = new ScrollView
            {
                Content = new StackLayout
                {
                    Margin = new Thickness(30, 20),
                    Children = { busyindicator, licensesList }
                }
            };
            licensesSection.SetBinding(VisualElement.IsVisibleProperty, "IsCapturing");

            // Error state
            var errorIcon = new Image
            {
                Margin = new Thickness(0, 20),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 70
            };
            errorIcon.SetBinding(Image.SourceProperty, "ErrorIcon");

            var errorTitle = new Label
            {
                Margin = new Thickness(17, 40, 0, 0),
                FontSize = 20,
                LineHeight = subLabelLineHeight,
                Style = (Style)FindStaticResource("HeaderSubLabelStyle"),
                Text = "ERROR!"
            };

            var errorResults = new Label
            {
                Margin = new Thickness(17, 8),
                FontFamily = "Montserrat-Medium",
                LineHeight = subLabelLineHeight,
                Style = (Style)FindStaticResource("HeaderSubLabelStyle"),
                FontSize = 14
            };
            errorResults.SetBinding(Label.TextProperty, "ScanResults");

            var errorDoneButton = new SfButton
            {
                Margin = new Thickness(20, 24),
                Style = (Style)FindStaticResource("SfButtonStyleNoGradient"),
                Text = "Done",
                VerticalOptions = LayoutOptions.End,
                FontFamily = "OpenSans-Bold",
                FontSize = 16,
                WidthRequest = 200
            };
            errorDoneButton.SetBinding(SfButton.CommandProperty, "OnGoBackToDocHome");

            var errorGrid = new Grid();
            errorGrid.Children.Add(new ScrollView
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center,
                    Children = { errorIcon, errorTitle, errorResults, errorDoneButton }
                }
            });

            var errorSection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { errorGrid }
            };
            errorSection.SetBinding(VisualElement.IsVisibleProperty, "IsError");

            // Success state
            var successIcon = new Image
            {
                Margin = new Thickness(0, 20),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 70
            };
            successIcon.SetBinding(Image.SourceProperty, "SuccessIcon");

            var successTitle = new Label
            {
                Margin = new Thickness(17, 40, 0, 0),
                FontSize = 20,
                LineHeight = subLabelLineHeight,
                Style = (Style)FindStaticResource("HeaderSubLabelStyle"),
                Text = "SUCCESS!"
            };

            var successResults = new Label
            {
                Margin = new Thickness(17, 8),
                FontFamily = "Montserrat-Medium",
                LineHeight = subLabelLineHeight,
                Style = (Style)FindStaticResource("HeaderSubLabelStyle"),
                FontSize = 14
            };
            successResults.SetBinding(Label.TextProperty, "ScanResults");

            var successDoneButton = new SfButton
            {
                Margin = new Thickness(20, 24),
                Style = (Style)FindStaticResource("SfButtonStyleNoGradient"),
                Text = "Done",
                VerticalOptions = LayoutOptions.End,
                FontFamily = "OpenSans-Bold",
                FontSize = 16,
                WidthRequest = 200
            };
            successDoneButton.SetBinding(SfButton.CommandProperty, "OnGoBackToDocHome");

            var successGrid = new Grid();
            successGrid.Children.Add(new ScrollView
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center,
                    Children = { successIcon, successTitle, successResults, successDoneButton }
                }
            });

            var successSection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { successGrid }
            };
            successSection.SetBinding(VisualElement.IsVisibleProperty, "IsSuccess");

            // Scanning state
            var activityIndicator = new ActivityIndicator
            {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            activityIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "Primary");

            var processingTitle = new Label
            {
                Margin = new Thickness(17, 40, 0, 0),
                FontSize = 20,
                LineHeight = subLabelLineHeight,
                Style = (Style)FindStaticResource("HeaderSubLabelStyle"),
                Text = "Processing..."
            };

            var processingMessage = new Label
            {
                Margin = new Thickness(17, 8),
                FontFamily = "Montserrat-Medium",
                LineHeight = subLabelLineHeight,
                Style = (Style)FindStaticResource("HeaderSubLabelStyle"),
                FontSize = 14,
                Text = "Please wait while we scan your document."
            };

            var loadingGrid = new Grid();
            loadingGrid.Children.Add(new ScrollView
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center,
                    Children = { activityIndicator, processingTitle, processingMessage }
                }
            });

            loadingSection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { loadingGrid }
            };
            loadingSection.SetBinding(VisualElement.IsVisibleProperty, "IsScanning");

            // Page content
            var mainLayout = new StackLayout
            {
                Spacing = 0,
                Children = { headerGrid, licensesSection, errorSection, successSection, loadingSection }
            };
            mainLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-White");

            Content = new ScrollView { Content = mainLayout };
        }

        object FindStaticResource(string key)
        {
            // Page resources are checked first, including the merged ProfileStyles dictionary, so
            // that dictionary must be added before any style lookup.
            if (Resources.TryGetValue(key, out var value))
                return value;
            // Returns null when no Application exists; a key missing from the application
            // resources throws.
            return Application.Current?.Resources[key];
        }

        #endregion


    }

}
