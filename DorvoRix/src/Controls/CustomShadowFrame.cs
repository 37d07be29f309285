/*
 * Declares five float bindable properties on a Frame for a platform renderer to read: border
 * width, corner radius, shadow offsets and shadow opacity. They have no change callbacks, so
 * setting one only stores the value and raises the usual property change notification; nothing
 * here draws.
 */
using Xamarin.Forms;

namespace DorvoRix.Controls
{
    /// <summary>
    /// A frame with a configurable border width, corner radius and drop shadow (offset and
    /// opacity), for the platform renderer to draw. The styles set all five.
    /// </summary>
    public class CustomShadowFrame : Frame
    {
        /// <summary>
        /// Every property defaults to 0, so a frame whose style sets none of them keeps a zero
        /// border width, radius, shadow offset and opacity.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(float), typeof(CustomShadowFrame), 0f);

        public static readonly BindableProperty RadiusProperty =
            BindableProperty.Create(nameof(Radius), typeof(float), typeof(CustomShadowFrame), 0f);

        public static readonly BindableProperty ShadowOffSetHeightProperty =
            BindableProperty.Create(nameof(ShadowOffSetHeight), typeof(float), typeof(CustomShadowFrame), 0f);

        public static readonly BindableProperty ShadowOffsetWidthProperty =
            BindableProperty.Create(nameof(ShadowOffsetWidth), typeof(float), typeof(CustomShadowFrame), 0f);

        /// <summary>
        /// Its default of 0 leaves the shadow fully transparent even when offsets are set.
        /// </summary>
        public static readonly BindableProperty ShadowOpacityProperty =
            BindableProperty.Create(nameof(ShadowOpacity), typeof(float), typeof(CustomShadowFrame), 0f);

        public float BorderWidth
        {
            get => (float)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        /// <summary>
        /// This is separate from Frame's own CornerRadius.
        /// </summary>
        public float Radius
        {
            get => (float)GetValue(RadiusProperty);
            set => SetValue(RadiusProperty, value);
        }

        public float ShadowOffSetHeight
        {
            get => (float)GetValue(ShadowOffSetHeightProperty);
            set => SetValue(ShadowOffSetHeightProperty, value);
        }

        public float ShadowOffsetWidth
        {
            get => (float)GetValue(ShadowOffsetWidthProperty);
            set => SetValue(ShadowOffsetWidthProperty, value);
        }

        /// <summary>
        /// From 0 (no shadow) to 1 (solid).
        /// </summary>
        public float ShadowOpacity
        {
            get => (float)GetValue(ShadowOpacityProperty);
            set => SetValue(ShadowOpacityProperty, value);
        }
    }
}
