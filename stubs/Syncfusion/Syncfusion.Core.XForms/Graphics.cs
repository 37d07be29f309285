// Stand-in for Syncfusion.Core.XForms' gradient types (Syncfusion.XForms.Graphics, not served): only the
// members DorvoRix uses. Brushes and stops hold their values; SfGradientView holds its brush and draws nothing.
using System.Collections.ObjectModel;
using Syncfusion.Licensing;
using Xamarin.Forms;

namespace Syncfusion.XForms.Graphics
{
    [ContentProperty(nameof(GradientStops))]
    public abstract class SfGradientBrush : BindableObject
    {
        public static readonly BindableProperty GradientStopsProperty =
            BindableProperty.Create(nameof(GradientStops), typeof(ObservableCollection<SfGradientStop>), typeof(SfGradientBrush), null,
                defaultValueCreator: b => new ObservableCollection<SfGradientStop>());

        public ObservableCollection<SfGradientStop> GradientStops
        {
            get => (ObservableCollection<SfGradientStop>)GetValue(GradientStopsProperty);
            set => SetValue(GradientStopsProperty, value);
        }
    }

    public class SfLinearGradientBrush : SfGradientBrush
    {
        public static readonly BindableProperty StartPointProperty =
            BindableProperty.Create(nameof(StartPoint), typeof(Point), typeof(SfLinearGradientBrush), new Point(0, 0));

        public static readonly BindableProperty EndPointProperty =
            BindableProperty.Create(nameof(EndPoint), typeof(Point), typeof(SfLinearGradientBrush), new Point(1, 0));

        public Point StartPoint
        {
            get => (Point)GetValue(StartPointProperty);
            set => SetValue(StartPointProperty, value);
        }

        public Point EndPoint
        {
            get => (Point)GetValue(EndPointProperty);
            set => SetValue(EndPointProperty, value);
        }
    }

    public class SfGradientStop : BindableObject
    {
        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(SfGradientStop), Color.Default);

        public static readonly BindableProperty OffsetProperty =
            BindableProperty.Create(nameof(Offset), typeof(double), typeof(SfGradientStop), 0d);

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public double Offset
        {
            get => (double)GetValue(OffsetProperty);
            set => SetValue(OffsetProperty, value);
        }
    }

    public class SfGradientView : View
    {
        public static readonly BindableProperty BackgroundBrushProperty =
            BindableProperty.Create(nameof(BackgroundBrush), typeof(SfGradientBrush), typeof(SfGradientView), null);

        public SfGradientView()
        {
            LicenseNotice.ControlCreated();
        }

        public SfGradientBrush BackgroundBrush
        {
            get => (SfGradientBrush)GetValue(BackgroundBrushProperty);
            set => SetValue(BackgroundBrushProperty, value);
        }
    }
}
