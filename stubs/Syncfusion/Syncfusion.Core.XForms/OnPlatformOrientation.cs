// Stand-in for Syncfusion.Core.XForms' OnPlatformOrientation values (Syncfusion.XForms.Core, not served): only the
// members DorvoRix uses. As markup values they give the value for the device's idiom and platform; the phone
// stand-in is held upright, so the portrait values are used.
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syncfusion.XForms.Core
{
    public class OnPlatformOrientationThickness : IMarkupExtension<Thickness>
    {
        public Thickness Desktop { get; set; }
        public Thickness PhoneLandscape { get; set; }
        public Thickness PhonePortrait { get; set; }
        public Thickness TabletLandscape { get; set; }
        public Thickness TabletPortrait { get; set; }

        public Thickness ProvideValue(IServiceProvider serviceProvider)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Desktop: return Desktop;
                case TargetIdiom.Tablet: return TabletPortrait;
                default: return PhonePortrait;
            }
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    public class OnPlatformOrientationDoubleValue : IMarkupExtension<double>
    {
        // NaN marks a value that was not given; it falls back to Default.
        public double Default { get; set; }
        public double AndroidPhonePortrait { get; set; } = double.NaN;
        public double AndroidPhoneLandscape { get; set; } = double.NaN;
        public double iOSPhonePortrait { get; set; } = double.NaN;
        public double iOSPhoneLandscape { get; set; } = double.NaN;

        public double ProvideValue(IServiceProvider serviceProvider)
        {
            double value = double.NaN;
            if (Device.Idiom != TargetIdiom.Tablet && Device.Idiom != TargetIdiom.Desktop)
            {
                if (Device.RuntimePlatform == Device.Android)
                    value = AndroidPhonePortrait;
                else if (Device.RuntimePlatform == Device.iOS)
                    value = iOSPhonePortrait;
            }
            return double.IsNaN(value) ? Default : value;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
