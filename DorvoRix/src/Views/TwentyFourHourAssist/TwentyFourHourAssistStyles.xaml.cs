/*
 * Builds a resource dictionary in code: InitializeComponent adds six glyph strings and keyed Style
 * objects for labels, frames, box views and Syncfusion buttons. Colors, including the button
 * gradient stops, come from dynamic resource keys, so they follow whichever theme dictionary
 * supplies those keys at runtime.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Graphics;
using DorvoRix.Controls;

// The styles are written in C# only, so a ResourceDictionary Source="TwentyFourHourAssistStyles.xaml" resolves to this class.
[assembly: XamlResourceId("DorvoRix.Views.TwentyFourHourAssist.TwentyFourHourAssistStyles.xaml", "Views/TwentyFourHourAssist/TwentyFourHourAssistStyles.xaml", typeof(DorvoRix.Views.TwentyFourHourAssist.TwentyFourHourAssistStyles))]

namespace DorvoRix.Views.TwentyFourHourAssist
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class TwentyFourHourAssistStyles : ResourceDictionary
    {
        /// <summary>
        /// Runs when markup merges this dictionary by Source through the XamlResourceId mapping, or
        /// when code creates it directly.
        /// </summary>
        public TwentyFourHourAssistStyles()
        {
            // Loads the styles from the paired markup; skipping it leaves the dictionary empty.
            InitializeComponent();
        }

        /// <summary>
        /// Registers keyed glyphs and styles; key strings must match lookups elsewhere, and Add
        /// throws on a duplicate key.
        /// </summary>
        private void InitializeComponent()
        {
            Add("Add", "\ue730");
            Add("Settings", "\ue72b");
            Add("Back", "\ue709");
            Add("Next", "\ue71a");
            Add("Home", "\ue71a");
            Add("Edit", "\ue727");

            #region Shadow frame style

            Style shadowframe = new Style(typeof(CustomShadowFrame))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-White") },
                    new Setter { Property = Frame.BorderColorProperty, Value = new DynamicResource("Gray-White") },
                    new Setter { Property = CustomShadowFrame.BorderWidthProperty, Value = 0 },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0) },
                    new Setter { Property = Frame.CornerRadiusProperty, Value = 12f },
                    new Setter { Property = Frame.HasShadowProperty, Value = true },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                    new Setter { Property = CustomShadowFrame.RadiusProperty, Value = 12f },
                    new Setter { Property = CustomShadowFrame.ShadowOffSetHeightProperty, Value = 4f },
                    new Setter { Property = CustomShadowFrame.ShadowOffsetWidthProperty, Value = 0f },
                    new Setter { Property = CustomShadowFrame.ShadowOpacityProperty, Value = 0.12f },
                }
            };
            Add("ShadowFrameStyle", shadowframe);

            #endregion

            #region Common heading label style
            Style HeaderLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty,Value=18d},
                    new Setter
                    {
                        Property = Label.FontAttributesProperty,
                        Value = FontAttributes.Bold
                    },
                    new Setter
                    {
                        Property = Label.HorizontalTextAlignmentProperty,
                        Value = TextAlignment.Center
                    },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Center,
                    },
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Primary")},
                    new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.Android ? 1.33 : -1d},
                    new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-SemiBold"},
                }
            };
            Add("HeaderLabelStyle", HeaderLabelStyle);

            #endregion

            #region Common heading sub label for heading label
            Style HeaderSubLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular"},
                    new Setter { Property = Label.FontSizeProperty, Value = 12d},
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700")},
                    new Setter
                    {
                        Property = View.VerticalOptionsProperty,
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.CenterAndExpand
                    },
                    new Setter
                    {
                        Property = Label.HorizontalTextAlignmentProperty,
                        Value = TextAlignment.Center
                    },
                    new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.iOS ? -1d : 1.5},
                }
            };
            Add("HeaderSubLabelStyle", HeaderSubLabelStyle);

            #endregion

            #region Common profile label for title property
            Style CommonProfileLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular"},
                    new Setter { Property = Label.FontSizeProperty, Value = 12d},
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900")},
                    new Setter
                    {
                        Property = View.VerticalOptionsProperty,
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.StartAndExpand
                    },
                    new Setter
                    {
                        Property = Label.HorizontalTextAlignmentProperty,
                        Value = TextAlignment.Start
                    },
                    new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.iOS ? -1d : 1.5},
                }
            };
            Add("CommonProfileLabelStyle", CommonProfileLabelStyle);
            #endregion

            #region Common profile content label
            Style CommonProfileContentLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular"},
                    new Setter { Property = Label.FontSizeProperty, Value = 12d},
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700")},
                    new Setter
                    {
                        Property = View.VerticalOptionsProperty,
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.StartAndExpand
                    },
                    new Setter
                    {
                        Property = Label.HorizontalTextAlignmentProperty,
                        Value = TextAlignment.Start
                    },
                    new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.iOS ? -1d : 1.5},
                }
            };
            Add("CommonProfileContentLabelStyle", CommonProfileContentLabelStyle);

            #endregion

            #region Title label for the textbox views
            Style TitleLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-SemiBold"},
                    new Setter { Property = Label.LineHeightProperty, Value = -1d},
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.StartAndExpand
                    },
                    new Setter
                    {
                        Property = Label.HorizontalTextAlignmentProperty,
                        Value = TextAlignment.Start
                    },
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900")},
                }
            };
            Add("TitleLabelStyle", TitleLabelStyle);
            #endregion

            #region Common content label
            Style ContentLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 12d},
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700")},
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center},
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Center,
                    },
                    new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular"},
                    new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.Android ? 1.5 : -1d},
                }
            };
            Add("ContentLabelStyle", ContentLabelStyle);
            #endregion

            #region Common box view style
            Style BoxViewStyle = new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter { Property = BoxView.WidthRequestProperty, Value = 1d },
                    new Setter { Property = BoxView.HeightRequestProperty, Value = 12d },
                    new Setter { Property = BoxView.BackgroundColorProperty, Value = new DynamicResource("Gray-700") },
                    new Setter { Property = BoxView.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = BoxView.VerticalOptionsProperty, Value = LayoutOptions.Center },
                }
            };
            Add("BoxViewStyle", BoxViewStyle);
            #endregion

            #region Follower count label style
            Style FollowerCountLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty,Value=16d},
                    new Setter { Property = Label.FontAttributesProperty,Value=FontAttributes.Bold},
                    new Setter { Property = Label.FontFamilyProperty,Value="OpenSans-SemiBold"},
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900")},
                    new Setter { Property = Label.HorizontalTextAlignmentProperty,Value = TextAlignment.Center},
                }
            };
            Add("FollowerCountLabelStyle", FollowerCountLabelStyle);
            #endregion

            #region Follower title label style
            Style FollowerTitleLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 12d },
                    new Setter { Property = Label.FontFamilyProperty, Value = "OpenSans-Regular"},
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-700")},
                }
            };
            Add("FollowerTitleLabelStyle", FollowerTitleLabelStyle);
            #endregion

            #region Theme gradient stylesheet
            SfGradientStop primaryColorStop = new SfGradientStop { Offset = 0 };
            ((IDynamicResourceHandler)primaryColorStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryColor");
            SfGradientStop primaryGradientStop = new SfGradientStop { Offset = 1 };
            ((IDynamicResourceHandler)primaryGradientStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryGradient");

            Style SfGradientButtonStyle = new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") },
                    new Setter { Property = SfButton.FontFamilyProperty, Value = "OpenSans-SemiBold"},
                    new Setter { Property = SfButton.FontSizeProperty, Value = 14d},
                    new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(24)},
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center},
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center},
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 120d},
                    new Setter { Property = SfButton.FontAttributesProperty, Value = FontAttributes.Bold},
                    new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center},
                    new Setter { Property = SfButton.BorderWidthProperty, Value = 0d },
                    new Setter
                    {
                        Property = SfButton.BackgroundGradientProperty,
                        Value = new SfLinearGradientBrush
                        {
                            GradientStops =
                            {
                                primaryColorStop,
                                primaryGradientStop
                            }
                        }
                    }
                }
            };
            Add("SfGradientButtonStyle", SfGradientButtonStyle);
            #endregion

            #region Icon button style
            Style IconButtonStyle = new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White")},
                    new Setter
                    {
                        Property = SfButton.BackgroundColorProperty,
                        Value =Color.Transparent
                    },
                    new Setter { Property = SfButton.FontFamilyProperty, Value = "UIFontIcons"},
                    new Setter { Property = SfButton.FontSizeProperty, Value = 18d},
                    new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 40d },
                }
            };
            Add("IconButtonStyle", IconButtonStyle);
            #endregion

            #region Square button style
            Style SquareButtonStyle = new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter { Property = SfButton.BackgroundColorProperty, Value = new DynamicResource("Gray-White") },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 163d },
                    new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(1) },
                    new Setter { Property = SfButton.BorderWidthProperty, Value = 0d },
                }
            };
            Add("SquareButtonStyle", SquareButtonStyle);
            #endregion

            #region Common profile icon label styling
            Style CommonProfileIconLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-600")},
                    new Setter { Property = Label.FontSizeProperty, Value = 20d },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Center,
                    },
                    new Setter
                    {
                        Property = View.VerticalOptionsProperty,
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = Label.HorizontalTextAlignmentProperty,
                        Value = TextAlignment.Center
                    },
                    new Setter{Property = Label.FontFamilyProperty,Value="UIFontIcons"}
                }
            };
            Add("CommonProfileIconLabelStyle", CommonProfileIconLabelStyle);

            #endregion

            #region Separator line for the views of profile screens
            Style SeparatorStyle = new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d },
                    new Setter
                    {
                        Property = VisualElement.BackgroundColorProperty,
                        Value = new DynamicResource("Gray-300")
                    }
                }
            };
            Add("SeparatorStyle", SeparatorStyle);

            #endregion

            #region Button style without gradient
            SfGradientStop primaryStartStop = new SfGradientStop { Offset = 0 };
            ((IDynamicResourceHandler)primaryStartStop).SetDynamicResource(SfGradientStop.ColorProperty, "Primary");
            SfGradientStop primaryEndStop = new SfGradientStop { Offset = 1 };
            ((IDynamicResourceHandler)primaryEndStop).SetDynamicResource(SfGradientStop.ColorProperty, "Primary");

            Style SfButtonStyleNoGradient = new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter
                    {
                        Property = SfButton.BackgroundGradientProperty,
                        Value = new SfLinearGradientBrush
                        {
                            GradientStops =
                            {
                                primaryStartStop,
                                primaryEndStop
                            }
                        }
                    },
                    new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") },
                    new Setter { Property = SfButton.FontFamilyProperty, Value = "OpenSans-Regular"},
                    new Setter { Property = SfButton.BorderWidthProperty, Value = 0d },
                    new Setter { Property = SfButton.FontSizeProperty, Value = 16d},
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d},
                    new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(40) },
                    new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center},
                }
            };
            Add("SfButtonStyleNoGradient", SfButtonStyleNoGradient);
            #endregion
        }

    }
}
