using DorvoRix.Controls;
using DorvoRix.ViewModels.Profile;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using System.ComponentModel;

namespace DorvoRix.Views.Profile
{
    using System;
    using System.Reflection;
    using DorvoRix.Converters;
    using DorvoRix.Views.Profile.Templates;
    using Syncfusion.ListView.XForms;
    using Syncfusion.SfBusyIndicator.XForms;
    using Syncfusion.XForms.Buttons;
    using Xamarin.Forms;

    public partial class VehicleLicenseScan : ContentPage
    {
        [System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent()
        {
            if (global::Xamarin.Forms.Internals.ResourceLoader.IsEnabled && global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery { AssemblyName = typeof(VehicleLicenseScan).GetTypeInfo().Assembly.GetName(), ResourcePath = "Views/Profile/VehicleLicenseScan.xaml", Instance = this }))
            {
                __InitComponentRuntime();
                return;
            }
            if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(GetType()) != null)
            {
                __InitComponentRuntime();
                return;
            }

            var profileStyles = new ResourceDictionary();
            profileStyles.SetAndLoadSource(new Uri("ProfileStyles.xaml;assembly=DorvoRix", UriKind.RelativeOrAbsolute), "Views/Profile/ProfileStyles.xaml", typeof(VehicleLicenseScan).GetTypeInfo().Assembly, null);
            var styles = new ResourceDictionary();
            styles.MergedDictionaries.Add(profileStyles);

            var lineHeight = Device.RuntimePlatform == Device.Android ? 1.25d : -1d;

            var titleLabel = new Label
            {
                Text = "Vehicle Licenses",
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                FontSize = 16d,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var scanButton = new SfButton
            {
                FontFamily = "OpenSans-Bold",
                HeightRequest = 40d,
                HorizontalOptions = LayoutOptions.End,
                IsVisible = true,
                Text = "Scan",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 80d
            };
            Grid.SetRow(scanButton, 0);
            scanButton.SetValue(SfButton.BackgroundColorProperty, Color.Transparent);
            scanButton.SetValue(global::Syncfusion.XForms.Border.SfBorder.CornerRadiusProperty, new Thickness(20));
            scanButton.SetBinding(SfButton.CommandProperty, new Binding("ScanImageTappedCommand"));
            scanButton.SetDynamicResource(SfButton.TextColorProperty, "Gray-White");

            var titleView = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            titleView.Children.Add(titleLabel);
            titleView.Children.Add(scanButton);

            var busyIndicator = new SfBusyIndicator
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

            var nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("ScanButton", scanButton);
            if (scanButton.StyleId == null)
                scanButton.StyleId = "ScanButton";
            nameScope.RegisterName("busyindicator", busyIndicator);
            if (busyIndicator.StyleId == null)
                busyIndicator.StyleId = "busyindicator";

            ScanButton = scanButton;
            busyindicator = busyIndicator;

            NavigationPage.SetHasNavigationBar(this, false);
            Shell.SetNavBarIsVisible(this, true);
            Shell.SetTitleView(this, titleView);

            Resources.Add("Base64StringToImageSourceConverter", new Base64StringToImageSourceConverter());
            Resources.Add(styles);

            var header = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 110d,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0d
            };
            header.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-White");

            var headerGrid = new Grid
            {
                Margin = new Thickness(0, -100, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            headerGrid.Children.Add(header);

            busyIndicator.SetDynamicResource(SfBusyIndicator.TextColorProperty, "PrimaryColor");
            busyIndicator.SetBinding(SfBusyIndicator.IsBusyProperty, new Binding("IsBusy", BindingMode.OneWay));

            var licenseList = new SfListView
            {
                Margin = new Thickness(0, 0, 0, 24),
                AutoFitMode = AutoFitMode.DynamicHeight,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsScrollBarVisible = false,
                ItemSpacing = new Thickness(0),
                IsStickyHeader = false,
                SelectionBackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.StartAndExpand,
                ItemSize = 50d,
                LayoutManager = new GridLayout { SpanCount = 1 },
                ItemTemplate = new DataTemplate(() => new VehicleCardScanTemplateView()),
                FooterTemplate = new DataTemplate(() => new Frame { HasShadow = false })
            };
            Grid.SetRow(licenseList, 2);
            Grid.SetColumnSpan(licenseList, 2);
            licenseList.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(0));
            licenseList.SetValue(Grid.ColumnSpacingProperty, 0d);
            licenseList.SetValue(Grid.RowSpacingProperty, 0d);
            licenseList.SetBinding(SfListView.ItemsSourceProperty, new Binding("Licenses"));
            licenseList.SetBinding(SfListView.TapCommandProperty, new Binding("ScanCustomImageTappedCommand"));

            var captureLayout = new StackLayout { Margin = new Thickness(30, 20) };
            captureLayout.Children.Add(busyIndicator);
            captureLayout.Children.Add(licenseList);

            var captureView = new ScrollView { Content = captureLayout };
            captureView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCapturing"));

            var errorIcon = new Image
            {
                Margin = new Thickness(0, 20),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 70d
            };
            errorIcon.SetBinding(Image.SourceProperty, new Binding("ErrorIcon"));

            var errorTitle = new Label
            {
                Margin = new Thickness(17, 40, 0, 0),
                FontSize = 20d,
                LineHeight = lineHeight,
                Style = FindStyle("HeaderSubLabelStyle"),
                Text = "ERROR!"
            };

            var errorMessage = new Label
            {
                Margin = new Thickness(17, 8),
                FontFamily = "Montserrat-Medium",
                LineHeight = lineHeight,
                Style = FindStyle("HeaderSubLabelStyle"),
                FontSize = 14d
            };
            errorMessage.SetBinding(Label.TextProperty, new Binding("ScanResults"));

            var errorDoneButton = new SfButton
            {
                Margin = new Thickness(20, 24),
                Style = FindStyle("SfButtonStyleNoGradient"),
                Text = "Done",
                VerticalOptions = LayoutOptions.End,
                FontFamily = "OpenSans-Bold",
                FontSize = 16d,
                WidthRequest = 200d
            };
            errorDoneButton.SetBinding(SfButton.CommandProperty, new Binding("OnGoBackToDocHome"));

            var errorContent = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0d,
                VerticalOptions = LayoutOptions.Center
            };
            errorContent.Children.Add(errorIcon);
            errorContent.Children.Add(errorTitle);
            errorContent.Children.Add(errorMessage);
            errorContent.Children.Add(errorDoneButton);

            var errorScroll = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = errorContent
            };
            var errorGrid = new Grid();
            errorGrid.Children.Add(errorScroll);

            var errorLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            errorLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsError"));
            errorLayout.Children.Add(errorGrid);

            var successIcon = new Image
            {
                Margin = new Thickness(0, 20),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 70d
            };
            successIcon.SetBinding(Image.SourceProperty, new Binding("SuccessIcon"));

            var successTitle = new Label
            {
                Margin = new Thickness(17, 40, 0, 0),
                FontSize = 20d,
                LineHeight = lineHeight,
                Style = FindStyle("HeaderSubLabelStyle"),
                Text = "SUCCESS!"
            };

            var successMessage = new Label
            {
                Margin = new Thickness(17, 8),
                FontFamily = "Montserrat-Medium",
                LineHeight = lineHeight,
                Style = FindStyle("HeaderSubLabelStyle"),
                FontSize = 14d
            };
            successMessage.SetBinding(Label.TextProperty, new Binding("ScanResults"));

            var successDoneButton = new SfButton
            {
                Margin = new Thickness(20, 24),
                Style = FindStyle("SfButtonStyleNoGradient"),
                Text = "Done",
                VerticalOptions = LayoutOptions.End,
                FontFamily = "OpenSans-Bold",
                FontSize = 16d,
                WidthRequest = 200d
            };
            successDoneButton.SetBinding(SfButton.CommandProperty, new Binding("OnGoBackToDocHome"));

            var successContent = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0d,
                VerticalOptions = LayoutOptions.Center
            };
            successContent.Children.Add(successIcon);
            successContent.Children.Add(successTitle);
            successContent.Children.Add(successMessage);
            successContent.Children.Add(successDoneButton);

            var successScroll = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = successContent
            };
            var successGrid = new Grid();
            successGrid.Children.Add(successScroll);

            var successLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            successLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSuccess"));
            successLayout.Children.Add(successGrid);

            var activityIndicator = new ActivityIndicator
            {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            activityIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "Primary");

            var scanningTitle = new Label
            {
                Margin = new Thickness(17, 40, 0, 0),
                FontSize = 20d,
                LineHeight = lineHeight,
                Style = FindStyle("HeaderSubLabelStyle"),
                Text = "Processing..."
            };

            var scanningMessage = new Label
            {
                Margin = new Thickness(17, 8),
                FontFamily = "Montserrat-Medium",
                LineHeight = lineHeight,
                Style = FindStyle("HeaderSubLabelStyle"),
                FontSize = 14d,
                Text = "Please wait while we scan your document."
            };

            var scanningContent = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0d,
                VerticalOptions = LayoutOptions.Center
            };
            scanningContent.Children.Add(activityIndicator);
            scanningContent.Children.Add(scanningTitle);
            scanningContent.Children.Add(scanningMessage);

            var scanningScroll = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = scanningContent
            };
            var scanningGrid = new Grid();
            scanningGrid.Children.Add(scanningScroll);

            var scanningLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            scanningLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsScanning"));
            scanningLayout.Children.Add(scanningGrid);

            var pageLayout = new StackLayout { Spacing = 0d };
            pageLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-White");
            pageLayout.Children.Add(headerGrid);
            pageLayout.Children.Add(captureView);
            pageLayout.Children.Add(errorLayout);
            pageLayout.Children.Add(successLayout);
            pageLayout.Children.Add(scanningLayout);

            Content = new ScrollView { Content = pageLayout };
        }

        private SfButton ScanButton;
        private SfBusyIndicator busyindicator;

        /// <summary>
        /// The runtime path of InitializeComponent, taken only when a XAML for this page can be
        /// provided at run time: it loads that XAML and looks up the two named elements.
        /// </summary>
        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(VehicleLicenseScan));
            ScanButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<SfButton>(this, "ScanButton");
            busyindicator = global::Xamarin.Forms.NameScopeExtensions.FindByName<SfBusyIndicator>(this, "busyindicator");
        }

        private Style FindStyle(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        private VehicleLicenseScanViewModel _viewModel;
        private readonly Func<object> imageOverlayProvider = () =>
        {
            return DependencyService.Get<IPhotoOverlay>().GetImageOverlay();
        };

        public VehicleLicenseScan()
        {
            InitializeComponent();
            BindingContext = _viewModel = new VehicleLicenseScanViewModel();
        }

        /// <summary>
        /// The handler is async void, so every exception must be caught here, or it would escape to
        /// the UI thread with no caller to observe it.
        /// </summary>
        private async void TakePhoto_Clicked(object sender, EventArgs e)
        {
            try
            {
                var photo = await MediaPicker.CapturePhotoAsync();

                // CapturePhotoAsync returns null when the user cancels the camera, so nothing is
                // processed then.
                if (photo != null)
                {
                    // The path handed on is a copy in the app cache folder, so processing does not
                    // depend on where the platform left the capture.
                    string PhotoPath = await LoadPhotoAsync(photo);
                    _viewModel.ProcessLicensePhoto(PhotoPath);
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                await DisplayAlert("FeatureNotSupportedException", fnsEx.Message, "OK");
                // Feature not supported on device
            }
            catch (PermissionException pEx)
            {
                await DisplayAlert("PermissionException", pEx.Message, "OK");
                // Permissions not granted
            }
            catch (Exception ex)
            {
                await DisplayAlert("CapturePhotoAsync THREW", ex.Message, "OK");
            }
        }

        private async Task<string> LoadPhotoAsync(FileResult photo)
        {
            // A null photo yields an empty path, not an exception.
            if (photo == null)
            {
                return "";
            }

            // save the file into local storage
            var newFile = Path.Combine(FileSystem.CacheDirectory, photo.FileName);
            using (var stream = await photo.OpenReadAsync())
            using (var newStream = File.OpenWrite(newFile))
                await stream.CopyToAsync(newStream);

            return newFile;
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
