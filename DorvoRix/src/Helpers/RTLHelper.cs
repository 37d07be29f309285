using Syncfusion.XForms.Border;
using Xamarin.Forms;

namespace DorvoRix.Helpers
{
    /// <summary>
    /// Attached corner radius and margin written for a left-to-right layout. On a device whose
    /// language reads right to left they are mirrored, so a chat bubble keeps its square corner and
    /// wider margin on the sender's side.
    /// </summary>
    public static class RTLHelper
    {
        /// <summary>
        /// Corners in the order top-left, top-right, bottom-right, bottom-left, as SfBorder takes
        /// them; applied to an SfBorder (or SfCardView).
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(Thickness), typeof(RTLHelper), default(Thickness),
                propertyChanged: OnCornerRadiusChanged);

        /// <summary>
        /// Applied to the view's Margin.
        /// </summary>
        public static readonly BindableProperty MarginProperty =
            BindableProperty.CreateAttached("Margin", typeof(Thickness), typeof(RTLHelper), default(Thickness),
                propertyChanged: OnMarginChanged);

        public static Thickness GetCornerRadius(BindableObject view) => (Thickness)view.GetValue(CornerRadiusProperty);

        public static void SetCornerRadius(BindableObject view, Thickness value) => view.SetValue(CornerRadiusProperty, value);

        public static Thickness GetMargin(BindableObject view) => (Thickness)view.GetValue(MarginProperty);

        public static void SetMargin(BindableObject view, Thickness value) => view.SetValue(MarginProperty, value);

        private static bool IsRightToLeft => Device.FlowDirection == FlowDirection.RightToLeft;

        private static void OnCornerRadiusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is SfBorder border))
                return;

            var corners = (Thickness)newValue;
            // Mirroring swaps top-left with top-right and bottom-right with bottom-left.
            border.CornerRadius = IsRightToLeft
                ? new Thickness(corners.Top, corners.Left, corners.Bottom, corners.Right)
                : corners;
        }

        private static void OnMarginChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is View view))
                return;

            var margin = (Thickness)newValue;
            view.Margin = IsRightToLeft
                ? new Thickness(margin.Right, margin.Top, margin.Left, margin.Bottom)
                : margin;
        }
    }
}
