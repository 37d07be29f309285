/*
 * Builds a resource dictionary entirely in code: five icon glyph strings plus Label, BoxView,
 * SfButton and shadow-frame styles, each under a string key that pages look up.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms.Internals;
using control = DorvoRix.Controls;
using border = Syncfusion.XForms.Border;

// The styles are written in C# only, so a ResourceDictionary Source="ChatPageStyles.xaml" resolves to this class.
[assembly: XamlResourceId("DorvoRix.Views.Chat.ChatPageStyles.xaml", "Views/Chat/ChatPageStyles.xaml", typeof(DorvoRix.Views.Chat.ChatPageStyles))]

namespace DorvoRix.Views.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatPageStyles : ResourceDictionary
    {
        /// <summary>
        /// ResourceDictionary.Add throws on a repeated key, so InitializeComponent must run only
        /// once per instance.
        /// </summary>
        public ChatPageStyles()
        {
            // Adds the glyphs and styles built in code below; without it the dictionary stays empty.
            InitializeComponent();
        }

        /// <summary>
        /// Registers icon glyphs and styles; DynamicResource setters follow theme colour changes at
        /// runtime.
        /// </summary>
        private void InitializeComponent()
        {
            Add("Add", "\ue730");
            Add("Settings", "\ue72b");

            Add("Back", "\ue709");
            Add("Next", "\ue71a");
            Add("Edit", "\ue727");

            Style ShadowFrameStyle = new Style(typeof(control.CustomShadowFrame))
            {
                Setters =
                {
                    new Setter
                    {
                        Property=VisualElement.BackgroundColorProperty,
                        Value=new DynamicResource("Gray-White")
                    },
                    new Setter
                    {
                        Property=Frame.BorderColorProperty,
                        Value=new DynamicResource("Gray-White")
                    },
                    new Setter
                    {
                        Property=control.CustomShadowFrame.BorderWidthProperty,
                        Value=0
                    },
                    new Setter
                    {
                        Property=Layout.PaddingProperty,
                        Value=new Thickness(0d)
                    },
                    new Setter
                    {
                        Property=Frame.CornerRadiusProperty,
                        Value=12f
                    },
                    new Setter
                    {
                        Property=Frame.HasShadowProperty,
                        Value=true
                    },
                    new Setter
                    {
                        Property=View.HorizontalOptionsProperty,
                        Value=LayoutOptions.FillAndExpand
                    },
                    new Setter
                    {
                        Property=control.CustomShadowFrame.RadiusProperty,
                        Value=12f
                    },
                    new Setter
                    {
                        Property=DorvoRix.Controls.CustomShadowFrame.ShadowOffSetHeightProperty,
                        Value=4f
                    },    
                    new Setter
                    {
                        Property=DorvoRix.Controls.CustomShadowFrame.ShadowOffsetWidthProperty,
                        Value=0f
                    },
                    new Setter
                    {
                        Property=DorvoRix.Controls.CustomShadowFrame.ShadowOpacityProperty,
                        Value=0.12f
                    }
                }
            };
            Add("ShadowFrameStyle",ShadowFrameStyle);
            
            Style HeaderLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        Property=Label.FontSizeProperty,
                        Value=18d
                    },
                    new Setter
                    {
                        Property=Label.FontAttributesProperty,
                        Value=FontAttributes.Bold
                    },
                    new Setter
                    {
                        Property=Label.HorizontalTextAlignmentProperty,
                        Value=TextAlignment.Center
                    },
                    new Setter
                    {
                        Property=Label.HorizontalOptionsProperty,
                        Value=LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property=Label.TextColorProperty,
                        Value=new DynamicResource("PrimaryColor")
                    },
                    new Setter
                    {
                        Property=Label.LineHeightProperty,
                        Value=Device.RuntimePlatform == Device.Android ? 1.33d : -1d
                    },
                    new Setter
                    {
                        Property=Label.FontFamilyProperty,
                        Value="OpenSans-SemiBold"
                    }
                }
            };
            Add("HeaderLabelStyle",HeaderLabelStyle);
            Style HeaderSubLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        Property=Label.FontFamilyProperty,
                        Value="OpenSans-Regular"
                    },
                    new Setter
                    {
                        Property=Label.FontSizeProperty,
                        Value=12d
                    },
                    new Setter
                    {
                    Property=Label.TextColorProperty,
                        Value=new DynamicResource("Gray-700")
                    },
                    new Setter
                    {
                        Property=Label.VerticalOptionsProperty,
                        Value=LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property=Label.HorizontalOptionsProperty,
                        Value=LayoutOptions.CenterAndExpand
                    },
                    new Setter
                    {
                        Property=Label.HorizontalTextAlignmentProperty,
                        Value=TextAlignment.Center
                    },
                    new Setter
                    {
                        Property=Label.LineHeightProperty,
                        Value=Device.RuntimePlatform == Device.iOS ? -1d : 1.5d
                    }
                }
            };
            Add("HeaderSubLabelStyle",HeaderSubLabelStyle);
            Style CommonProfileLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        Property=Label.FontFamilyProperty,
                        Value="OpenSans-Regular"
                    },
                    new Setter
                    {
                        Property=Label.FontSizeProperty,
                        Value=12d
                    },
                    new Setter
                    {
                    Property=Label.TextColorProperty,
                        Value=new DynamicResource("Gray-900")
                    },
                    new Setter
                    {
                        Property=Label.VerticalOptionsProperty,
                        Value=LayoutOptions.Center
                    },
                    new Setter
                    {
                        Property=Label.HorizontalOptionsProperty,
                        Value=LayoutOptions.StartAndExpand
                    },
                    new Setter
                    {
                        Property=Label.HorizontalTextAlignmentProperty,
                        Value=TextAlignment.Start
                    },
                    new Setter
                    {
                        Property=Label.LineHeightProperty,
                        Value=Device.RuntimePlatform == Device.iOS ? -1d : 1.5d
                    }
                }
            };
            Add("CommonProfileLabelStyle",CommonProfileLabelStyle);
            Style TitleLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter
                    {
                        Property=Label.FontFamilyProperty,
                        Value="OpenSans-SemiBold"
                    },
                    new Setter
                    {
                        Property=Label.LineHeightProperty,
                        Value=-1d
                    },
                    new Setter
                    {
                        Property=Label.HorizontalOptionsProperty,
                        Value=LayoutOptions.StartAndExpand
                    },
                    new Setter
                    {
                        Property=Label.HorizontalTextAlignmentProperty,
                        Value=TextAlignment.Start
                    },
                    new Setter
                    {
                        Property=Label.TextColorProperty,
                        Value=new DynamicResource("Gray-900")
                    }
                }
            };
            Add("TitleLabelStyle",TitleLabelStyle);
            Style ContentLabelStyle = new Style(typeof(Label))
            {
               Setters =
               {
                   new Setter
                   {
                       Property=Label.FontSizeProperty,
                       Value=12d
                   },
                   new Setter
                   {
                       Property=Label.TextColorProperty,
                       Value=new DynamicResource("Gray-700")
                   },
                   new Setter
                   {
                       Property=Label.HorizontalTextAlignmentProperty,
                       Value=TextAlignment.Center
                   },
                   new Setter
                   {
                        Property=Label.HorizontalOptionsProperty,
                        Value=LayoutOptions.Center
                   },
                   new Setter
                   {
                       Property=Label.FontFamilyProperty,
                       Value="OpenSans-Regular"
                   },
                   new Setter
                   {
                       Property=Label.LineHeightProperty,
                       Value=Device.RuntimePlatform == Device.Android ? 1.5d : -1d
                   }
               }
            };
            Add("ContentLabelStyle",ContentLabelStyle);
            Style BoxViewStyle = new Style(typeof(BoxView))
            {
                Setters =
                {
                  new Setter
                  {
                      Property=BoxView.WidthRequestProperty,
                      Value=1d
                  },
                  new Setter
                  {
                      Property=BoxView.HeightRequestProperty,
                      Value=12d
                  },
                  new Setter
                  {
                      Property=Label.BackgroundColorProperty,
                      Value=new DynamicResource("Gray-700")
                  },
                  new Setter
                  {
                      Property=View.HorizontalOptionsProperty,
                      Value=LayoutOptions.Center
                  },
                  new Setter
                  {
                      Property=View.VerticalOptionsProperty,
                      Value=LayoutOptions.Center
                  }
                }
            };
            Add("BoxViewStyle",BoxViewStyle);
            Style FollowerCountLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter()
                    {
                        Property=Label.FontSizeProperty,
                        Value=16d
                    },
                    new Setter()
                    {
                        Property=Label.FontAttributesProperty,
                        Value=FontAttributes.Bold
                    },
                    new Setter()
                    {
                        Property=Label.FontFamilyProperty,
                        Value="OpenSans-SemiBold"
                    },
                    new Setter()
                    {
                        Property=Label.TextColorProperty,
                        Value=new DynamicResource("Gray-900")
                    },
                    new Setter()
                    {
                        Property=Label.HorizontalTextAlignmentProperty,
                        Value=TextAlignment.Center
                    }
                }
            };
            Add("FollowerCountLabelStyle",FollowerCountLabelStyle);
            Style FollowerTitleLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter()
                    {
                        Property=Label.FontSizeProperty,
                        Value=12d
                    },
                    new Setter()
                    {
                        Property=Label.FontFamilyProperty,
                        Value="OpenSans-Regular"
                    },
                    new Setter()
                    {
                        Property=Label.TextColorProperty,
                        Value=new DynamicResource("Gray-700")
                    },
                }
            };
            Add("FollowerTitleLabelStyle",FollowerTitleLabelStyle);
            Style SfGradientButtonStyle = new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter
                    {
                        Property=SfButton.TextColorProperty,
                        Value=new DynamicResource("Gray-White")
                    },
                    new Setter
                    {
                        Property=SfButton.FontFamilyProperty,
                        Value="OpenSans-SemiBold"
                    },
                    new Setter
                    {
                        Property=SfButton.FontSizeProperty,
                        Value=14d
                    },
                    new Setter()
                    {
                        Property=border.SfBorder.CornerRadiusProperty,
                        Value=new Thickness(24d)
                    },
                    new Setter()
                    {
                        Property=View.HorizontalOptionsProperty,
                        Value=LayoutOptions.Center
                    },
                    new Setter()
                    {
                        Property=View.VerticalOptionsProperty,
                        Value=LayoutOptions.Center
                    },
                    new Setter()
                    {
                        Property=View.WidthRequestProperty,
                        Value=120d
                    },
                    new Setter()
                    {
                        Property=SfButton.FontAttributesProperty,
                        Value=FontAttributes.Bold
                    },
                    new Setter()
                    {
                        Property=SfButton.VerticalTextAlignmentProperty,
                        Value=TextAlignment.Center
                    },
                    new Setter()
                    {
                        Property=SfButton.BorderWidthProperty,
                        Value=0d
                    },
                    new Setter()
                    {
                        Property=SfButton.BackgroundGradientProperty,
                        Value=new SfLinearGradientBrush()
                        {
                            GradientStops =
                            {
                                CreateGradientStop(0d, "PrimaryColor"),
                                CreateGradientStop(1d, "PrimaryGradient")
                            }
                        }
                    }
                }
            };
            Add("SfGradientButtonStyle",SfGradientButtonStyle);

            Style IconButtonStyle = new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter()
                    {
                        Property=SfButton.TextColorProperty,
                        Value=new DynamicResource("Gray-White")
                    },
                    new Setter()
                    {
                        Property=SfButton.BackgroundColorProperty,
                        Value=Color.Transparent
                    },
                    new Setter()
                    {
                        Property=SfButton.VerticalOptionsProperty,
                        Value=LayoutOptions.Center
                    },
                    new Setter()
                    {
                        Property=SfButton.HeightRequestProperty,
                        Value=40d
                    },
                    new Setter()
                    {
                        Property=SfButton.WidthRequestProperty,
                        Value=40d
                    },
                    new Setter()
                    {
                        Property=SfButton.FontFamilyProperty,
                        Value="UIFontIcons"
                    },
                    new Setter()
                    {
                        Property=SfButton.FontSizeProperty,
                        Value=18d
                    },
                    new Setter()
                    {
                        Property=SfButton.VerticalTextAlignmentProperty,
                        Value=TextAlignment.Center
                    }
                }
            };
            Add("IconButtonStyle",IconButtonStyle);

            Style SquareButtonStyle = new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter()
                    {
                        Property=SfButton.BackgroundColorProperty,
                        Value=new DynamicResource("Gray-White")
                    },
                    new Setter()
                    {
                        Property=View.WidthRequestProperty,
                        Value=163d
                    },
                    new Setter()
                    {
                        Property=border.SfBorder.CornerRadiusProperty,
                        Value=new Thickness(1d)
                    },
                    new Setter()
                    {
                        Property=SfButton.BorderWidthProperty,
                        Value=0d
                    }
                }
            };
            Add("SquareButtonStyle",SquareButtonStyle);

            Style CommonProfileIconLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter()
                    {
                        Property=Label.TextColorProperty,
                        Value=new DynamicResource("Gray-600")
                    },
                    new Setter()
                    {
                        Property=Label.FontSizeProperty,
                        Value=20d
                    },
                    new Setter()
                    {
                        Property=View.HorizontalOptionsProperty,
                        Value=LayoutOptions.Center
                    },
                    new Setter()
                    {
                        Property=View.VerticalOptionsProperty,
                        Value=LayoutOptions.Center
                    },
                    new Setter()
                    {
                        Property=Label.HorizontalTextAlignmentProperty,
                        Value=TextAlignment.Center
                    },
                    new Setter()
                    {
                        Property=Label.FontFamilyProperty,
                        Value="UIFontIcons"
                    }
                }
            };
            Add("CommonProfileIconLabelStyle",CommonProfileIconLabelStyle);

            Style SeparatorStyle = new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter()
                    {
                        Property=Label.HeightRequestProperty,
                        Value=1d
                    },
                    new Setter()
                    {
                        Property=Label.BackgroundColorProperty,
                        Value=new DynamicResource("Gray-300")
                    }
                }
            };
            Add("SeparatorStyle",SeparatorStyle);
            Style SfButtonStyleNoGradient = new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter()
                    {
                        Property=SfButton.BackgroundGradientProperty,
                        Value=new SfLinearGradientBrush()
                        {
                            GradientStops =
                            {
                                CreateGradientStop(0d, "Primary"),
                                CreateGradientStop(1d, "Primary")
                            }
                        }
                    },
                    new Setter()
                    {
                        Property=SfButton.TextColorProperty,
                        Value=new DynamicResource("Gray-White")
                    },
                    new Setter()
                    {
                        Property=SfButton.FontFamilyProperty,
                        Value="OpenSans-Regular"
                    },
                    new Setter()
                    {
                        Property=SfButton.BorderWidthProperty,
                        Value=0d
                    },
                    new Setter()
                    {
                        Property=SfButton.FontSizeProperty,
                        Value=16d
                    },
                    new Setter()
                    {
                        Property=border.SfBorder.CornerRadiusProperty,
                        Value=new Thickness(20d)
                    },
                    new Setter()
                    {
                        Property=SfButton.VerticalTextAlignmentProperty,
                        Value=TextAlignment.Center
                    },
                    new Setter()
                    {
                        Property=View.HeightRequestProperty,
                        Value=40d
                    }
                }
            };
            Add("SfButtonStyleNoGradient",SfButtonStyleNoGradient);

            SfGradientStop CreateGradientStop(double offset, string colorKey)
            {
                SfGradientStop stop = new SfGradientStop();
                stop.SetValue(SfGradientStop.OffsetProperty, offset);
                ((IDynamicResourceHandler)stop).SetDynamicResource(SfGradientStop.ColorProperty, colorKey);
                return stop;
            }
        }

    }
}
