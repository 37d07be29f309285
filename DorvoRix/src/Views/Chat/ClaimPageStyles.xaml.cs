/*
 * Builds in code the same keys of glyphs and styles as ChatPageStyles, plus
 * SfButtonStyleSecondary, a rounded button style with no background of its own. Gradient button
 * styles get their brushes from CreateGradient, which binds each stop's colour to a theme key.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using DorvoRix.Controls;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms.Internals;

// The styles are written in C# only, so a ResourceDictionary Source="ClaimPageStyles.xaml" resolves to this class.
[assembly: XamlResourceId("DorvoRix.Views.Claims.ClaimPageStyles.xaml", "Views/Claims/ClaimPageStyles.xaml", typeof(DorvoRix.Views.Chat.ClaimPageStyles))]

namespace DorvoRix.Views.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views/Claims/ClaimPageStyles.xaml")]
    public partial class ClaimPageStyles : ResourceDictionary
    {
        /// <summary>
        /// Each instance builds new Style and brush objects, so dictionaries loaded by different
        /// pages share none of them.
        /// </summary>
        public ClaimPageStyles()
        {
            // Fills the dictionary with the styles built in code below; without this it stays empty.
            InitializeComponent();
        }


        #region Page Styles
        /// <summary>
        /// Add throws on a repeated key, so each key appears here once; SfButtonStyleSecondary sets
        /// no background, so its fill comes from the button's own default.
        /// </summary>
        void InitializeComponent()
        {
            Add("Add", "\uE730");
            Add("Settings", "\uE72B");
            Add("Back", "\uE709");
            Add("Next", "\uE71A");
            Add("Edit", "\uE727");

            Style shadowFrameStyle = new Style(typeof(CustomShadowFrame));
            shadowFrameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-White") });
            shadowFrameStyle.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = new DynamicResource("Gray-White") });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.BorderWidthProperty, Value = 0 });
            shadowFrameStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0.0) });
            shadowFrameStyle.Setters.Add(new Setter { Property = Frame.CornerRadiusProperty, Value = 12f });
            shadowFrameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = true });
            shadowFrameStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.RadiusProperty, Value = 12f });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.ShadowOffSetHeightProperty, Value = 4f });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.ShadowOffsetWidthProperty, Value = 0f });
            shadowFrameStyle.Setters.Add(new Setter { Property = CustomShadowFrame.ShadowOpacityProperty, Value = 0.12f });
            this.Add("ShadowFrameStyle", shadowFrameStyle);

            Style headerLabelStyle = new Style(typeof(Label));
            headerLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 18.0 });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            headerLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("PrimaryColor") });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.Android ? 1.33 : -1.0 });
            headerLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-SemiBold" });
            this.Add("HeaderLabelStyle", headerLabelStyle);

            Style headerSubLabelStyle = new Style(typeof(Label));
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular" });
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12.0 });
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700") });
            headerSubLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            headerSubLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            headerSubLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.iOS ? -1.0 : 1.5 });
            this.Add("HeaderSubLabelStyle", headerSubLabelStyle);

            Style commonProfileLabelStyle = new Style(typeof(Label));
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular" });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12.0 });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900") });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            commonProfileLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.iOS ? -1.0 : 1.5 });
            this.Add("CommonProfileLabelStyle", commonProfileLabelStyle);

            Style titleLabelStyle = new Style(typeof(Label));
            titleLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-SemiBold" });
            titleLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = -1.0 });
            titleLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            titleLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            titleLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900") });
            this.Add("TitleLabelStyle", titleLabelStyle);

            Style contentLabelStyle = new Style(typeof(Label));
            contentLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12.0 });
            contentLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700") });
            contentLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            contentLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            contentLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular" });
            contentLabelStyle.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.Android ? 1.5 : -1.0 });
            this.Add("ContentLabelStyle", contentLabelStyle);

            Style boxViewStyle = new Style(typeof(BoxView));
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 1.0 });
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 12.0 });
            boxViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-700") });
            boxViewStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            boxViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            this.Add("BoxViewStyle", boxViewStyle);

            Style followerCountLabelStyle = new Style(typeof(Label));
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16.0 });
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-SemiBold" });
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900") });
            followerCountLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            this.Add("FollowerCountLabelStyle", followerCountLabelStyle);

            Style followerTitleLabelStyle = new Style(typeof(Label));
            followerTitleLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12.0 });
            followerTitleLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular" });
            followerTitleLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700") });
            this.Add("FollowerTitleLabelStyle", followerTitleLabelStyle);

            Style sfGradientButtonStyle = new Style(typeof(SfButton));
            sfGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = "OpenSans-SemiBold" });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 14.0 });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(24.0) });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 120.0 });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.FontAttributesProperty, Value = FontAttributes.Bold });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 0.0 });
            sfGradientButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundGradientProperty, Value = CreateGradient("PrimaryColor", "PrimaryGradient") });
            this.Add("SfGradientButtonStyle", sfGradientButtonStyle);

            Style iconButtonStyle = new Style(typeof(SfButton));
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = Color.Transparent });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = "UIFontIcons" });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 18.0 });
            iconButtonStyle.Setters.Add(new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            iconButtonStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            iconButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40.0 });
            iconButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 40.0 });
            this.Add("IconButtonStyle", iconButtonStyle);

            Style squareButtonStyle = new Style(typeof(SfButton));
            squareButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = new DynamicResource("Gray-White") });
            squareButtonStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 163.0 });
            squareButtonStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(1.0) });
            squareButtonStyle.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 0.0 });
            this.Add("SquareButtonStyle", squareButtonStyle);

            Style commonProfileIconLabelStyle = new Style(typeof(Label));
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-600") });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20.0 });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            commonProfileIconLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "UIFontIcons" });
            this.Add("CommonProfileIconLabelStyle", commonProfileIconLabelStyle);

            Style separatorStyle = new Style(typeof(BoxView));
            separatorStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 1.0 });
            separatorStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-300") });
            this.Add("SeparatorStyle", separatorStyle);

            Style sfButtonStyle = new Style(typeof(SfButton));
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundGradientProperty, Value = CreateGradient("Primary", "Primary") });
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") });
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = "OpenSans-Regular" });
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 0.0 });
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 16.0 });
            sfButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40.0 });
            sfButtonStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(20.0) });
            sfButtonStyle.Setters.Add(new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            this.Add("SfButtonStyleNoGradient", sfButtonStyle);

            Style sfButtonStyleSecondary = new Style(typeof(SfButton));
            sfButtonStyleSecondary.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") });
            sfButtonStyleSecondary.Setters.Add(new Setter { Property = SfButton.FontFamilyProperty, Value = "OpenSans-Regular" });
            sfButtonStyleSecondary.Setters.Add(new Setter { Property = SfButton.BorderWidthProperty, Value = 0.0 });
            sfButtonStyleSecondary.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 16.0 });
            sfButtonStyleSecondary.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40.0 });
            sfButtonStyleSecondary.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(20.0) });
            sfButtonStyleSecondary.Setters.Add(new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            this.Add("SfButtonStyleSecondary", sfButtonStyleSecondary);
        }

        /// <summary>
        /// Builds a two-stop horizontal-agnostic linear gradient whose stop colours are bound by
        /// resource key, so a theme change recolours the button without rebuilding the style.
        /// </summary>
        private static SfLinearGradientBrush CreateGradient(string startColorKey, string endColorKey)
        {
            // A new brush is made on each call, so no two styles share one.
            SfLinearGradientBrush linearGradientBrush = new SfLinearGradientBrush();
            // Stops are added to the brush's own collection, so they must go in before the brush
            // is returned.
            Collection<SfGradientStop> gradientStops = (Collection<SfGradientStop>)linearGradientBrush.GetValue(SfGradientBrush.GradientStopsProperty);

            SfGradientStop gradientstop = new SfGradientStop();
            // Offset 0.0 marks the start colour and 1.0 the end colour; equal keys give a flat
            // fill.
            gradientstop.SetValue(SfGradientStop.OffsetProperty, 0.0);
            ((IDynamicResourceHandler)gradientstop).SetDynamicResource(SfGradientStop.ColorProperty, startColorKey);
            gradientStops.Add(gradientstop);

            // A second stop object is needed because one stop carries a single offset and colour.
            SfGradientStop gradientstop2 = new SfGradientStop();
            gradientstop2.SetValue(SfGradientStop.OffsetProperty, 1.0);
            ((IDynamicResourceHandler)gradientstop2).SetDynamicResource(SfGradientStop.ColorProperty, endColorKey);
            gradientStops.Add(gradientstop2);

            // For PrimaryColor and PrimaryGradient the brush runs from PrimaryColor at offset 0.0
            // to PrimaryGradient at 1.0.
            return linearGradientBrush;
        }
        #endregion

    }
}
