/*
 * Builds, in code, a resource dictionary of icon strings and named styles for labels, frames, box
 * views and Syncfusion buttons. The constructor calls InitializeComponent, which creates each
 * Style, fills in its Setters and adds it under a string key, so every entry exists once
 * construction returns. Most color setters hold DynamicResource keys such as Gray-700 or Primary
 * rather than fixed colors. Those keys are looked up in the resources above a styled element, and
 * the element follows later changes to them. Several line-height values branch on
 * Device.RuntimePlatform, which is read once while the dictionary is built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

// The styles are written in C# only, so a ResourceDictionary Source="ProfileStyles.xaml" resolves to this class.
[assembly: XamlResourceId("DorvoRix.Views.Profile.ProfileStyles.xaml", "Views/Profile/ProfileStyles.xaml", typeof(DorvoRix.Views.Profile.ProfileStyles))]

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileStyles : ResourceDictionary
    {
        public ProfileStyles()
        {
            // No XAML is loaded here. InitializeComponent below is ordinary C# that creates and
            // adds each entry directly.
            InitializeComponent();
        }

		/// <summary>
		/// Adds the entries one after another. ResourceDictionary.Add throws ArgumentException for
		/// a key that is already present, so any new key must differ from every key added in this
		/// method. Keys are matched as exact strings, so renaming one breaks every reference that
		/// still uses the old name.
		/// </summary>
		private void InitializeComponent ()
		{
            //Icons
            Add("Add", "\ue730");
            // Each icon entry is a plain string holding one escaped character. It shows as an icon
            // only in a font that maps that character, such as the UIFontIcons family set by
            // IconButtonStyle and CommonProfileIconLabelStyle below.
            Add("Settings", "\ue72b");
            Add("Back", "\ue709");
            Add("Next", "\ue71a");
            Add("Home", "\ue71a");
            // Icon keys hold strings, so they belong on Text properties. The entries that follow
            // hold Style objects and belong on Style properties.
            Add("Edit", "\ue727");
            // Shadow Frame
            var shadowFrame = new Style(typeof(Controls.CustomShadowFrame))
            {
                Setters =
                {
                    new Setter
                    {
                        // Background and border read the same Gray-White key, so any border drawn
                        // matches the fill. With BorderWidth 0 and Padding 0, content sits
                        // directly against the rounded corners. The shadow setters work together:
                        // offset width 0 and height 4 shift the shadow 4 units straight down, and
                        // opacity 0.12 keeps it faint. Frame corner values carry the f suffix
                        // because Frame.CornerRadius is a float, unlike the double font sizes
                        // elsewhere.
                        Property = VisualElement.BackgroundColorProperty,
                        Value = new DynamicResource ("Gray-White")
                    },
                    new Setter
                    {
                        Property = Frame.BorderColorProperty,
                        Value= new DynamicResource("Gray-White")
                    },
                    new Setter
                    {
                        Property = Controls.CustomShadowFrame.BorderWidthProperty,
                        Value = 0
                    },
                    new Setter
                    {
                        Property = Layout.PaddingProperty,
                        Value = new Thickness(0)
                    },
                    new Setter
                    {
                        Property = Frame.CornerRadiusProperty,
                        Value = 12f
                    },
                    new Setter
                    {
                        Property = Frame.HasShadowProperty,
                        Value = true
                    },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.FillAndExpand
                    },
                    new Setter
                    {
                        Property = Controls.CustomShadowFrame.RadiusProperty,
                        Value = 12f
                    },
                    new Setter
                    {
                        Property = Controls.CustomShadowFrame.ShadowOffSetHeightProperty,
                        Value = 4f
                    },
                    new Setter
                    {
                        Property = Controls.CustomShadowFrame.ShadowOffsetWidthProperty,
                        Value = 0f
                    },
                    new Setter
                    {
                        Property = Controls.CustomShadowFrame.ShadowOpacityProperty,
                        Value = 0.12f
                    }
                }
            };
            // Stored under an explicit key, so a CustomShadowFrame gets these values only when its
            // Style names ShadowFrameStyle. No implicit style for the type is created here.
            Add("ShadowFrameStyle", shadowFrame);
            //Header
            var headerLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        // Size 18, bold, centred and colored from the Primary key. LineHeight is a
                        // multiplier: on Android, 1.33 spaces lines at 1.33 times the font's
                        // normal height. On every other platform, -1 leaves the platform default.
                        Property = Label.FontSizeProperty,
                        Value = 18d
                    },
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
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = Label.TextColorProperty,
                        Value = new DynamicResource("Primary")
                    },
                    new Setter
                    {
                        Property = Label.LineHeightProperty,
                        Value = Device.RuntimePlatform == Device.Android ? 1.33 : -1d,
                    },
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "OpenSans-SemiBold"
                    }
                }
            };
            // HorizontalOptions Center makes the label only as wide as its text and centres it in
            // its parent. The centred text alignment therefore shows only when the text wraps onto
            // several lines.
            Add("HeaderLabelStyle", headerLabelStyle);
            // The platform test here is reversed compared with HeaderLabelStyle. iOS gets -1, and
            // every other platform, not only Android, gets the 1.5 multiplier.
            var headerSubLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        // CenterAndExpand asks a StackLayout parent for spare horizontal space and
                        // centres the label in it, unlike the plain Center of the header style
                        // above.
                        Property = Label.FontFamilyProperty,
                        Value = "OpenSans-Regular"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 12d
                    },
                    new Setter
                    {
                        Property = Label.TextColorProperty,
                        Value = new DynamicResource("Gray-700")
                    },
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
                    new Setter
                    {
                        Property = Label.LineHeightProperty,
                        Value = Device.RuntimePlatform == Device.iOS ? -1d : 1.5,
                    }
                }
            };
            // Header and sub-header styles are separate entries, so a change to one leaves the
            // other as it is.
            Add("HeaderSubLabelStyle", headerSubLabelStyle);
            // Used for the primary text of a profile row.
            var commonProfileLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        // The setters here match CommonProfileContentLabelStyle except for
                        // TextColor: Gray-900 here against Gray-700 there. A change to font, size,
                        // alignment or line height in one style usually needs the same change in
                        // the other to keep rows aligned.
                        Property = Label.FontFamilyProperty,
                        Value = "OpenSans-Regular"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 12d
                    },
                    new Setter
                    {
                        Property = Label.TextColorProperty,
                        Value = new DynamicResource("Gray-900")
                    },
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
                    new Setter
                    {
                        Property = Label.LineHeightProperty,
                        Value = Device.RuntimePlatform == Device.iOS ? -1d : 1.5,
                    }
                }
            };
            // Added under a key distinct from the content variant that follows.
            Add("CommonProfileLabelStyle", commonProfileLabelStyle);
            // Used for the secondary text beside a CommonProfileLabelStyle label.
            var commonProfileContentLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        // StartAndExpand with Start alignment keeps the text left-aligned while
                        // the label takes the leftover width of a StackLayout row. LineHeight uses
                        // the same iOS check as the two styles above.
                        Property = Label.FontFamilyProperty,
                        Value = "OpenSans-Regular"
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 12d
                    },
                    new Setter
                    {
                        Property = Label.TextColorProperty,
                        Value = new DynamicResource("Gray-700")
                    },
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
                    new Setter
                    {
                        Property = Label.LineHeightProperty,
                        Value = Device.RuntimePlatform == Device.iOS ? -1d : 1.5,
                    }
                }
            };
            // With this entry, all three label styles that share the reversed iOS line-height
            // check are registered.
            Add("CommonProfileContentLabelStyle", commonProfileContentLabelStyle);

            // Title labels set no FontSize, so the size comes from the label itself or the Label
            // default.
            var titleLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        // LineHeight is fixed at -1 with no platform check, so titles keep each
                        // platform's default line spacing everywhere.
                        Property = Label.FontFamilyProperty,
                        Value = "OpenSans-SemiBold"
                    },
                    new Setter
                    {
                        Property = Label.LineHeightProperty,
                        Value = -1d,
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
                    new Setter
                    {
                        Property = Label.TextColorProperty,
                        Value = new DynamicResource ("Gray-900")
                    }
                }
            };
            // Registered under the key TitleLabelStyle.
            Add("TitleLabelStyle", titleLabelStyle);

            // Content
            var contentLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        // Only Android gets the 1.5 multiplier here. For example, on UWP this
                        // style yields -1 while HeaderSubLabelStyle yields 1.5, even though both
                        // are size 12 Gray-700 text.
                        Property = Label.FontSizeProperty,
                        Value = 12d
                    },
                    new Setter
                    {
                        Property = Label.TextColorProperty,
                        Value = new DynamicResource ("Gray-700")
                    },
                    new Setter
                    {
                        Property = Label.HorizontalTextAlignmentProperty,
                        Value = TextAlignment.Center
                    },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "OpenSans-Regular"
                    },
                    new Setter
                    {
                        Property = Label.LineHeightProperty,
                        Value = Device.RuntimePlatform == Device.Android ? 1.5 : -1d,
                    }
                }
            };
            // Content labels are centred both as a view and in their text, matching the header
            // styles above.
            Add("ContentLabelStyle", contentLabelStyle);
            // Size 16 SemiBold in Gray-900, with Bold applied on top through FontAttributes.
            var followerCountLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        // No HorizontalOptions setter is given, so the label keeps the View
                        // default of Fill. HorizontalTextAlignment Center then centres the number
                        // within the full width the parent gives it.
                        Property = Label.FontSizeProperty,
                        Value = 16d
                    },
                    new Setter
                    {
                        Property = Label.FontAttributesProperty,
                        Value = FontAttributes.Bold
                    },
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "OpenSans-SemiBold"
                    },
                    new Setter
                    {
                        Property = Label.TextColorProperty,
                        Value = new DynamicResource ("Gray-900")
                    },
                    new Setter
                    {
                        Property = Label.HorizontalTextAlignmentProperty,
                        Value = TextAlignment.Center
                    }
                }
            };
            // Registered under the key FollowerCountLabelStyle.
            Add("FollowerCountLabelStyle", followerCountLabelStyle);

            // Only size, family and color are set. Position and text alignment are left to the
            // label or its container.
            var followerTitleLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        // Same size, family and color as the smaller content styles above, so a
                        // caption under a count matches the other secondary text.
                        Property = Label.FontSizeProperty,
                        Value = 12d
                    },
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "OpenSans-Regular"
                    },
                    new Setter
                    {
                        Property = Label.TextColorProperty,
                        Value = new DynamicResource ("Gray-700")
                    }
                }
            };
            // Registered under the key FollowerTitleLabelStyle.
            Add("FollowerTitleLabelStyle", followerTitleLabelStyle);

            // Draws a thin vertical bar.
            var boxViewStyle = new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter
                    {
                        // Width 1 by height 12 gives the upright bar. Center in both directions
                        // keeps it at that size in the middle of its cell instead of stretching to
                        // fill it.
                        Property = VisualElement.WidthRequestProperty,
                        Value = 1d
                    },
                    new Setter
                    {
                        Property = VisualElement.HeightRequestProperty,
                        Value = 12d
                    },
                    new Setter
                    {
                        Property = VisualElement.BackgroundColorProperty,
                        Value = new DynamicResource ("Gray-700")
                    },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = View.VerticalOptionsProperty,
                        Value = LayoutOptions.Center
                    }
                }
            };
            // Added under a different key from SeparatorStyle, which draws a horizontal line
            // instead.
            Add("BoxViewStyle", boxViewStyle);

            //Syncfusion custom control Styles
            //SfButtonStyle Gradient
            var sfGradientStop = new Syncfusion.XForms.Graphics.SfGradientStop { Offset = 0 };
            ((IDynamicResourceHandler)sfGradientStop).SetDynamicResource(Syncfusion.XForms.Graphics.SfGradientStop.ColorProperty, "PrimaryColor");
            // The cast above gives access to SetDynamicResource, the code form of a
            // DynamicResource binding. The stop's Color therefore follows the PrimaryColor key
            // instead of holding a copied color.
            var sfLinearBrush = new Syncfusion.XForms.Graphics.SfLinearGradientBrush();
            // The brush keeps a reference to this first stop, so pointing the variable at a new
            // object on the next line leaves this stop in place.
            sfLinearBrush.GradientStops.Add(sfGradientStop);
            // Second stop at offset 1. The brush blends from the PrimaryColor stop at its start
            // point to this stop at its end point, and this code leaves both points at their
            // defaults.
            sfGradientStop = new Syncfusion.XForms.Graphics.SfGradientStop { Offset = 1 };
            ((IDynamicResourceHandler)sfGradientStop).SetDynamicResource(Syncfusion.XForms.Graphics.SfGradientStop.ColorProperty, "PrimaryGradient");
            // The brush now holds two stops. The PrimaryColor and PrimaryGradient keys are each
            // resolved separately.
            sfLinearBrush.GradientStops.Add(sfGradientStop);
            // Gradient pill button with white text.
            var sfGradientButtonStyle = new Style(typeof(Syncfusion.XForms.Buttons.SfButton))
            {
                Setters =
                {
                    new Setter
                    {
                        // The width is fixed at 120 and no HeightRequest is set, so the height
                        // comes from the content. CornerRadius is a Thickness holding one radius
                        // per corner, and Thickness(24) rounds all four by 24. The brush is a
                        // single object set as the value of one setter, so every button using this
                        // style shares that same brush instance.
                        Property = Syncfusion.XForms.Buttons.SfButton.TextColorProperty,
                        Value = new DynamicResource ("Gray-White")
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.FontFamilyProperty,
                        Value = "OpenSans-SemiBold"
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.FontSizeProperty,
                        Value = 14d
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Border.SfBorder.CornerRadiusProperty,
                        Value = new Thickness(24)
                    },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = View.VerticalOptionsProperty,
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = View.WidthRequestProperty,
                        Value = 120d
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.FontAttributesProperty,
                        Value = FontAttributes.Bold
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.VerticalTextAlignmentProperty,
                        Value = TextAlignment.Center
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.BorderWidthProperty,
                        Value = 0d
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.BackgroundGradientProperty,
                        Value = sfLinearBrush
                    }
                }
            };
            // Registered under the key SfGradientButtonStyle.
            Add("SfGradientButtonStyle", sfGradientButtonStyle);

            //SfButton Icon Style
            var iconButtonStyle = new Style(typeof(Syncfusion.XForms.Buttons.SfButton))
            {
                Setters =
                {
                    new Setter
                    {
                        // A 40 by 40 button with a transparent background, so only its glyph
                        // shows. UIFontIcons is the family the icon strings at the top need in
                        // order to render, and the color comes from the Gray-White key.
                        Property = Syncfusion.XForms.Buttons.SfButton.TextColorProperty,
                        Value = new DynamicResource ("Gray-White")
                    },
                    new Setter
                    {
                        Property=Syncfusion.XForms.Buttons.SfButton.BackgroundColorProperty,
                        Value=Color.Transparent
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.FontFamilyProperty,
                        Value = "UIFontIcons"
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.FontSizeProperty,
                        Value = 18d
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.VerticalTextAlignmentProperty,
                        Value = TextAlignment.Center
                    },
                    new Setter
                    {
                        Property = View.VerticalOptionsProperty,
                        Value = LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property = VisualElement.HeightRequestProperty,
                        Value=40d
                    },
                    new Setter
                    {
                        Property = VisualElement.WidthRequestProperty,
                        Value = 40d
                    }
                }
            };
            // Registered under the key IconButtonStyle.
            Add("IconButtonStyle", iconButtonStyle);
            //square button style
            var squareButtonStyle = new Style(typeof(Syncfusion.XForms.Buttons.SfButton))
            {
                Setters =
                {
                    new Setter
                    {
                        // Sets only background, width 163, a corner radius of 1 on each corner and
                        // no border. Height, text and font come from the button itself.
                        Property=Syncfusion.XForms.Buttons.SfButton.BackgroundColorProperty,
                        Value=new DynamicResource("Gray-White")
                    },
                     new Setter
                    {
                        Property = VisualElement.WidthRequestProperty,
                        Value=163d
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Border.SfBorder.CornerRadiusProperty,
                        Value=new Thickness(1)
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.BorderWidthProperty,
                        Value = 0d
                    },
                }
            };
            // Registered under the key SquareButtonStyle.
            Add("SquareButtonStyle", squareButtonStyle);
            //Icon for common profile content style
            var commonProfileIconLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        // An icon label that pairs with the common profile text styles: size 20,
                        // Gray-600, centred in both directions. It uses the UIFontIcons family, so
                        // its Text should be one of the icon strings above.
                        Property = Label.TextColorProperty,
                        Value = new DynamicResource("Gray-600")
                    },
                    new Setter
                    {
                        Property = Label.FontSizeProperty,
                        Value = 20d
                    },
                    new Setter
                    {
                        Property = View.HorizontalOptionsProperty,
                        Value = LayoutOptions.Center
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
                    new Setter
                    {
                        Property = Label.FontFamilyProperty,
                        Value = "UIFontIcons"
                    }
                }
            };
            // Registered under the key CommonProfileIconLabelStyle.
            Add("CommonProfileIconLabelStyle", commonProfileIconLabelStyle);
            //common separator style
            var separatorStyle = new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter
                    {
                        Property = VisualElement.HeightRequestProperty,
                        Value = 1d
                    },
                     new Setter
                    {
                        Property = VisualElement.BackgroundColorProperty,
                        Value = new DynamicResource ("Gray-300")
                    }
                }
            };
            // Registered under the key SeparatorStyle.
            Add("SeparatorStyle", separatorStyle);
            
            // Both stops of this second brush read the same Primary key. Offset 0 and offset 1
            // therefore resolve to one color, and the button shows a flat fill even though it is
            // painted through BackgroundGradient.
            var sfGradientStop1 = new Syncfusion.XForms.Graphics.SfGradientStop { Offset = 0 };
            ((IDynamicResourceHandler)sfGradientStop1).SetDynamicResource(Syncfusion.XForms.Graphics.SfGradientStop.ColorProperty, "Primary");
            // A separate brush and stop objects from the first gradient, so the two button styles
            // do not share stops.
            var sfGradientBrush = new Syncfusion.XForms.Graphics.SfLinearGradientBrush();
            // First stop, at offset 0.
            sfGradientBrush.GradientStops.Add(sfGradientStop1);
            // Second stop, at offset 1, bound to the same Primary key.
            var sfGradientStop2 = new Syncfusion.XForms.Graphics.SfGradientStop { Offset = 1 };
            ((IDynamicResourceHandler)sfGradientStop2).SetDynamicResource(Syncfusion.XForms.Graphics.SfGradientStop.ColorProperty, "Primary");
            // The brush now holds both stops.
            sfGradientBrush.GradientStops.Add(sfGradientStop2);
            // Full-color button styled through the same BackgroundGradient property as
            // SfGradientButtonStyle.
            var sfButtonStyleNoGradient = new Style(typeof(Syncfusion.XForms.Buttons.SfButton))
            {
                Setters =
                {
                    new Setter
                    {
                        // Unlike SfGradientButtonStyle, this style sets HeightRequest 40 and no
                        // width or alignment. Its text is size 16 Regular instead of size 14
                        // SemiBold bold. CornerRadius is Thickness(40) on every corner.
                        Property = Syncfusion.XForms.Buttons.SfButton.TextColorProperty,
                        Value = new DynamicResource ("Gray-White")
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.FontFamilyProperty,
                        Value = "OpenSans-Regular"
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.BorderWidthProperty,
                        Value = 0d
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.FontSizeProperty,
                        Value = 16d
                    },
                    new Setter
                    {
                        Property = VisualElement.HeightRequestProperty,
                        Value = 40d
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Border.SfBorder.CornerRadiusProperty,
                        Value = new Thickness(40)
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.VerticalTextAlignmentProperty,
                        Value = TextAlignment.Center
                    },
                    new Setter
                    {
                        Property = Syncfusion.XForms.Buttons.SfButton.BackgroundGradientProperty,
                        Value = sfGradientBrush
                    }
               }
            };
            // The last entry. Anything added after this line is still in the dictionary before the
            // constructor returns.
            Add("SfButtonStyleNoGradient", sfButtonStyleNoGradient);
        }

#pragma warning disable
    }
}
