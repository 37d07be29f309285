/*
 * Builds a resource dictionary entirely in code: the constructor's InitializeComponent adds
 * icon-font glyph strings and keyed styles for labels, frames, separators and Syncfusion buttons.
 * Most colors resolve at runtime by key, and some line heights are chosen per platform.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorvoRix.Controls;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms.Internals;

// The styles are written in C# only, so a ResourceDictionary Source="Styles.xaml" resolves to this class.
[assembly: XamlResourceId("DorvoRix.Views.Menus.Styles.xaml", "Views/Menus/Styles.xaml", typeof(DorvoRix.Views.Menus.Styles))]

namespace DorvoRix.Views.Menus
{
     [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.PreserveAttribute(AllMembers = true)]
    public partial class Styles : ResourceDictionary
    {
        /// <summary>
        /// Kept public and parameterless so that a Source reference can create the dictionary by
        /// type.
        /// </summary>
        public Styles()
        {
            // Adds the glyphs and styles that InitializeComponent builds in code to this dictionary.
            InitializeComponent();
        }

        /// <summary>
        /// Builds every key in code; pages resolve colors through DynamicResource, so the palette
        /// dictionary must be merged alongside.
        /// </summary>
        private void InitializeComponent()
        {
            Add("Add", "\uE730");
            Add("Settings", "\uE72B");
            Add("Back", "\uE709");
            Add("Next", "\uE71A");
            Add("Edit", "\uE727");

            var shadowFrameStyle = new Style(typeof(CustomShadowFrame));
            shadowFrameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-White") });
            shadowFrameStyle.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = new DynamicResource("Gray-White") });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.BorderWidthProperty, Value = 0 });
            shadowFrameStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0) });
            shadowFrameStyle.Setters.Add(new Setter { Property = Frame.CornerRadiusProperty, Value = 12f });
            shadowFrameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = true });
            shadowFrameStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.RadiusProperty, Value = 12f });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.ShadowOffSetHeightProperty, Value = 4f });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.ShadowOffsetWidthProperty, Value = 0f });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.ShadowOpacityProperty, Value = 0.12f });
            Add("ShadowFrameStyle", shadowFrameStyle);

            var headerLabelStyle = new Style(typeof(Label));
            headerLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 18d });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            headerLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("PrimaryColor") });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.Android ? 1.33d : -1d });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-SemiBold" });
            Add("HeaderLabelStyle", headerLabelStyle);

            var headerSubLabelStyle = new Style(typeof(Label));
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular" });
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700") });
            headerSubLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            headerSubLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.iOS ? -1d : 1.5d });
            Add("HeaderSubLabelStyle", headerSubLabelStyle);

            var commonProfileLabelStyle = new Style(typeof(Label));
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular" });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900") });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.iOS ? -1d : 1.5d });
            Add("CommonProfileLabelStyle", commonProfileLabelStyle);

            var titleLabelStyle = new Style(typeof(Label));
            titleLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-SemiBold" });
            titleLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = -1d });
            titleLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            titleLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            titleLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900") });
            Add("TitleLabelStyle", titleLabelStyle);

            var contentLabelStyle = new Style(typeof(Label));
            contentLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            contentLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700") });
            contentLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            contentLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            contentLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular" });
            contentLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.Android ? 1.5d : -1d });
            Add("ContentLabelStyle", contentLabelStyle);

            var boxViewStyle = new Style(typeof(BoxView));
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 1d });
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 12d });
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-700") });
            boxViewStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            boxViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            Add("BoxViewStyle", boxViewStyle);

            var followerCountLabelStyle = new Style(typeof(Label));
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-SemiBold" });
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900") });
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            Add("FollowerCountLabelStyle", followerCountLabelStyle);

            var followerTitleLabelStyle = new Style(typeof(Label));
            followerTitleLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            followerTitleLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular" });
            followerTitleLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700") });
            Add("FollowerTitleLabelStyle", followerTitleLabelStyle);

            var gradientButtonStyle = new Style(typeof(SfButton));
            gradientButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") });
            gradientButtonStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = "OpenSans-SemiBold" });
            gradientButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 14d });
            gradientButtonStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(24) });
            gradientButtonStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            gradientButtonStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            gradientButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 120d });
            gradientButtonStyle.Setters.Add(new Setter { Property = SfButton.FontAttributesProperty, Value = FontAttributes.Bold });
            gradientButtonStyle.Setters.Add(new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            gradientButtonStyle.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 0d });
            var gradientBrush = new SfLinearGradientBrush();
            var gradientStartStop = new SfGradientStop { Offset = 0 };
            ((IDynamicResourceHandler)gradientStartStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryColor");
            gradientBrush.GradientStops.Add(gradientStartStop);
            var gradientEndStop = new SfGradientStop { Offset = 1 };
            ((IDynamicResourceHandler)gradientEndStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryGradient");
            gradientBrush.GradientStops.Add(gradientEndStop);
            gradientButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundGradientProperty, Value = gradientBrush });
            Add("SfGradientButtonStyle", gradientButtonStyle);

            var iconButtonStyle = new Style(typeof(SfButton));
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = Color.Transparent });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = "UIFontIcons" });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 18d });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            iconButtonStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            iconButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d });
            iconButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 40d });
            Add("IconButtonStyle", iconButtonStyle);

            var squareButtonStyle = new Style(typeof(SfButton));
            squareButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = new DynamicResource("Gray-White") });
            squareButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 163d });
            squareButtonStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(1) });
            squareButtonStyle.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 0d });
            Add("SquareButtonStyle", squareButtonStyle);

            var commonProfileIconLabelStyle = new Style(typeof(Label));
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-600") });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20d });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "UIFontIcons" });
            Add("CommonProfileIconLabelStyle", commonProfileIconLabelStyle);

            var separatorStyle = new Style(typeof(BoxView));
            separatorStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d });
            separatorStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-300") });
            Add("SeparatorStyle", separatorStyle);

            var noGradientButtonStyle = new Style(typeof(SfButton));
            var plainBrush = new SfLinearGradientBrush();
            var plainStartStop = new SfGradientStop { Offset = 0 };
            ((IDynamicResourceHandler)plainStartStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryColor");
            plainBrush.GradientStops.Add(plainStartStop);
            var plainEndStop = new SfGradientStop { Offset = 1 };
            ((IDynamicResourceHandler)plainEndStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryColor");
            plainBrush.GradientStops.Add(plainEndStop);
            noGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundGradientProperty, Value = plainBrush });
            noGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") });
            noGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = "OpenSans-Regular" });
            noGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 0d });
            noGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 16d });
            noGradientButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d });
            noGradientButtonStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(20) });
            noGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            Add("SfButtonStyleNoGradient", noGradientButtonStyle);
        }

    }
}
