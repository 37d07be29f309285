using System;
using DorvoRix.Converters;
using FFImageLoading.Forms;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileDetailsPage : ContentPage
    {
        private CachedImage ProfileHeaderImage;
        private Image picture;
        private Label ProfileEditLabel;

        private readonly ViewModels.Profile.ProfileDetailsViewModel _viewModel;

        /// <summary>
        /// The view model is set before navigation completes, so the "UserID" query reaches it
        /// and loads the stored profile.
        /// </summary>
        public ProfileDetailsPage()
        {
            InitializeComponent();
            BindingContext = _viewModel = new ViewModels.Profile.ProfileDetailsViewModel();
        }

        /// <summary>
        /// Copies the stored profile into the detail rows; skipped while no profile is stored.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel.UserProfile != null)
                await _viewModel.LoadAsync();
        }

        /// <summary>
        /// The resource dictionaries are filled before any GetStaticResource call below, since
        /// those lookups would otherwise miss the ProfileStyles entries.
        /// </summary>
        private void InitializeComponent()
        {
            var titleLabel = new Label
            {
                Text = "Personal Details",
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var titleView = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            titleView.Children.Add(titleLabel);
            Shell.SetTitleView(this, titleView);

            var base64Converter = new Base64StringToImageSourceConverter();
            var profileStyles = new ResourceDictionary();
            profileStyles.SetAndLoadSource(
                new Uri("ProfileStyles.xaml;assembly=DorvoRix", UriKind.RelativeOrAbsolute),
                "Views/Profile/ProfileStyles.xaml",
                typeof(ProfileDetailsPage).Assembly,
                null);
            var pageResources = new ResourceDictionary();
            pageResources.MergedDictionaries.Add(profileStyles);
            Resources.Add("Base64StringToImageSourceConverter", base64Converter);
            Resources.Add(pageResources);

            var content = new StackLayout { Spacing = 0 };
            content.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-White");

            // Header image
            var headerGrid = new Grid
            {
                Margin = new Thickness(0, -100, 0, 100),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var headerImage = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 160,
                WidthRequest = 60,
                VerticalOptions = LayoutOptions.Center,
                DownsampleToViewSize = true,
                FadeAnimationEnabled = true
            };
            headerImage.SetBinding(CachedImage.SourceProperty, "HeaderImagePath");
            headerImage.SetDynamicResource(VisualElement.BackgroundColorProperty, "Primary");
            headerGrid.Children.Add(headerImage);
            content.Children.Add(headerGrid);

            var roundedTop = new SfBorder
            {
                HeightRequest = 20,
                Margin = new Thickness(0, -110, 0, 0),
                CornerRadius = new Thickness(32, 32, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BorderWidth = 0,
                BorderColor = Color.Transparent
            };
            roundedTop.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-White");
            content.Children.Add(roundedTop);

            // Profile picture
            var pictureBorder = new SfBorder
            {
                Margin = new Thickness(0, -55, 0, 16),
                BorderWidth = 5,
                CornerRadius = new Thickness(85),
                HeightRequest = 85,
                HasShadow = true,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 85
            };
            pictureBorder.SetDynamicResource(SfBorder.BackgroundColorProperty, "Primary");
            pictureBorder.SetDynamicResource(SfBorder.BorderColorProperty, "Primary");

            var pictureImage = new Image
            {
                StyleId = "picture",
                Aspect = Aspect.AspectFill,
                HeightRequest = 85,
                WidthRequest = 85
            };
            pictureImage.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-200");
            pictureImage.SetBinding(Image.SourceProperty, new Binding("ProfileBase64Image", converter: base64Converter));
            var pictureTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            pictureTap.SetBinding(TapGestureRecognizer.CommandProperty, "ProfileImageTappedCommand");
            pictureImage.GestureRecognizers.Add(pictureTap);
            pictureBorder.Content = pictureImage;
            content.Children.Add(pictureBorder);

            // Name and phone number
            var nameGrid = new Grid
            {
                Margin = new Thickness(16, 0, 0, 24),
                Padding = new Thickness(30, 0),
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            nameGrid.RowDefinitions.Add(new RowDefinition());
            nameGrid.RowDefinitions.Add(new RowDefinition());
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(34) });

            var editLabel = new Label();

            var editTap = new TapGestureRecognizer { CommandParameter = editLabel };
            editTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ProfileEditCommand"));
            nameGrid.GestureRecognizers.Add(editTap);

            var nameLabel = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)GetStaticResource("HeaderLabelStyle")
            };
            nameLabel.SetBinding(Label.TextProperty, "ProfileName");
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 1);
            nameGrid.Children.Add(nameLabel);

            var phoneLabel = new Label
            {
                Margin = Device.RuntimePlatform == Device.iOS
                    ? new Thickness(10, 6, 0, 0)
                    : new Thickness(10, 0, 0, 0),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)GetStaticResource("HeaderSubLabelStyle")
            };
            phoneLabel.SetBinding(Label.TextProperty, "UserProfile.MobilePhoneNumber");
            Grid.SetRow(phoneLabel, 1);
            Grid.SetColumn(phoneLabel, 1);
            nameGrid.Children.Add(phoneLabel);

            editLabel.HorizontalOptions = LayoutOptions.End;
            editLabel.Style = (Style)GetStaticResource("CommonProfileIconLabelStyle");
            editLabel.Text = (string)GetStaticResource("Edit");
            Grid.SetRowSpan(editLabel, 2);
            Grid.SetColumn(editLabel, 2);
            nameGrid.Children.Add(editLabel);
            content.Children.Add(nameGrid);

            content.Children.Add(CreateSeparator());

            // Detail rows
            var detailsLayout = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            detailsLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-White");
            detailsLayout.Children.Add(CreateDetailRow("Email Address", "EmailAddress.Item1.Value"));
            detailsLayout.Children.Add(CreateSeparator());
            detailsLayout.Children.Add(CreateDetailRow("Gender", "Gender.Value"));
            detailsLayout.Children.Add(CreateSeparator());
            detailsLayout.Children.Add(CreateDetailRow("ID Number", "IdNumber.Value"));
            detailsLayout.Children.Add(CreateSeparator());
            detailsLayout.Children.Add(CreateDetailRow("Alternative Number", "AlternateNumber.Value"));
            content.Children.Add(detailsLayout);

            ProfileHeaderImage = headerImage;
            picture = pictureImage;
            ProfileEditLabel = editLabel;

            Content = new ScrollView { Content = content };
        }

        private Grid CreateDetailRow(string title, string valuePath)
        {
            var grid = new Grid
            {
                Padding = new Thickness(30, 16),
                ColumnSpacing = 16
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var titleLabel = new Label
            {
                FontFamily = "OpenSans-Regular",
                Style = (Style)GetStaticResource("CommonProfileLabelStyle"),
                Text = title,
                FontSize = 12
            };
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 0);
            grid.Children.Add(titleLabel);

            var valueLabel = new Label
            {
                FontSize = 12,
                Style = (Style)GetStaticResource("CommonProfileContentLabelStyle")
            };
            // The path is relative to the page's BindingContext.
            valueLabel.SetBinding(Label.TextProperty, valuePath);
            Grid.SetRow(valueLabel, 1);
            // The value spans both columns so long text can use the full row width under the
            // title.
            Grid.SetColumnSpan(valueLabel, 2);
            grid.Children.Add(valueLabel);

            return grid;
        }

        private BoxView CreateSeparator()
        {
            return new BoxView { Style = (Style)GetStaticResource("SeparatorStyle") };
        }

        /// <summary>
        /// Page resources, including the merged ProfileStyles dictionary, are searched first, so a
        /// page key overrides an application key of the same name.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Falls back to application-wide resources; the indexer throws KeyNotFoundException if
            // neither dictionary holds the key.
            return Application.Current.Resources[key];
        }

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0"), DebuggerNonUserCode]
		private void __InitComponentRuntime()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ProfileDetailsPage));
			ProfileHeaderImage = this.FindByName<FFImageLoading.Forms.CachedImage>("ProfileHeaderImage");
			picture = this.FindByName<Xamarin.Forms.Image>("picture");
			ProfileEditLabel = this.FindByName<Xamarin.Forms.Label>("ProfileEditLabel");
		}
    }
}
