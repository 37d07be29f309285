/*
 * Draws a countdown ring as a single Path inside a ContentView. Colour and width changes rebuild
 * the gradient brush and then the geometry; progress and size changes rebuild only the geometry.
 * UpdateArc reads the current Width and Height, so nothing shows until layout gives the view a
 * size.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace DorvoRix.Controls
{
    /// <summary>
    /// Draws the countdown as a ring: an arc that starts at the top and runs clockwise over
    /// Progress (0 to 1) of the circle, stroked StrokeWidth wide with a gradient from
    /// ProgressStartColor to ProgressEndColor.
    /// </summary>
    public class CircleCountdown : ContentView
    {
        /// <summary>
        /// Only the geometry depends on Progress, so the brush is left as it is.
        /// </summary>
        public static readonly BindableProperty ProgressProperty =
            BindableProperty.Create(nameof(Progress), typeof(double), typeof(CircleCountdown), 0d,
                propertyChanged: (bindable, oldValue, newValue) => ((CircleCountdown)bindable).UpdateArc());

        public static readonly BindableProperty ProgressStartColorProperty =
            BindableProperty.Create(nameof(ProgressStartColor), typeof(Color), typeof(CircleCountdown), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) => ((CircleCountdown)bindable).UpdateStroke());

        public static readonly BindableProperty ProgressEndColorProperty =
            BindableProperty.Create(nameof(ProgressEndColor), typeof(Color), typeof(CircleCountdown), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) => ((CircleCountdown)bindable).UpdateStroke());

        /// <summary>
        /// The width also sets the ring's radius, so UpdateStroke ends by redrawing the arc.
        /// </summary>
        public static readonly BindableProperty StrokeWidthProperty =
            BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(CircleCountdown), 10d,
                propertyChanged: (bindable, oldValue, newValue) => ((CircleCountdown)bindable).UpdateStroke());

        private readonly Path arc = new Path { StrokeLineCap = PenLineCap.Round };

        public CircleCountdown()
        {
            Content = arc;
            // Builds the brush from the default colours and width before any binding sets them.
            UpdateStroke();
        }

        /// <summary>
        /// The share of the circle drawn, from 0 (nothing) to 1 (a full ring); values outside are
        /// clamped.
        /// </summary>
        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        public Color ProgressStartColor
        {
            get => (Color)GetValue(ProgressStartColorProperty);
            set => SetValue(ProgressStartColorProperty, value);
        }

        public Color ProgressEndColor
        {
            get => (Color)GetValue(ProgressEndColorProperty);
            set => SetValue(ProgressEndColorProperty, value);
        }

        public double StrokeWidth
        {
            get => (double)GetValue(StrokeWidthProperty);
            set => SetValue(StrokeWidthProperty, value);
        }

        /// <summary>
        /// Before layout Width and Height are -1, which makes the radius negative and clears the
        /// path; this redraws it with the allocated size.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            UpdateArc();
        }

        private void UpdateStroke()
        {
            arc.StrokeThickness = StrokeWidth;
            // The brush points (0,0) and (1,1) give a diagonal gradient across the ring.
            arc.Stroke = new LinearGradientBrush(
                new GradientStopCollection
                {
                    new GradientStop(ProgressStartColor, 0f),
                    new GradientStop(ProgressEndColor, 1f)
                },
                new Point(0, 0),
                new Point(1, 1));
            UpdateArc();
        }

        private void UpdateArc()
        {
            double diameter = Math.Min(Width, Height);
            // The stroke is centred on the path, so half its width lies outside the radius: a 200
            // by 150 view with StrokeWidth 10 gets radius 70, and the ring's outer edge just
            // touches the shorter side.
            double radius = (diameter - StrokeWidth) / 2;
            double progress = Math.Max(0, Math.Min(1, Progress));
            if (radius <= 0 || progress <= 0)
            {
                arc.Data = null;
                return;
            }

            var center = new Point(Width / 2, Height / 2);
            // A full sweep would end on its own start point, so a whole ring is drawn as an
            // ellipse instead of an arc.
            if (progress >= 1)
            {
                arc.Data = new EllipseGeometry(center, radius, radius);
                return;
            }

            // Angles are measured clockwise from the top of the circle.
            double sweep = progress * 360;
            // Screen angle 0 points right and y grows downward, so 90 degrees are taken off to
            // start at the top: Progress 0.25 gives sweep 90, angle 0, and an end point at the
            // right of the circle.
            double end = (sweep - 90) * Math.PI / 180;
            var figure = new PathFigure { StartPoint = new Point(center.X, center.Y - radius) };
            figure.Segments.Add(new ArcSegment
            {
                Point = new Point(center.X + radius * Math.Cos(end), center.Y + radius * Math.Sin(end)),
                Size = new Size(radius, radius),
                SweepDirection = SweepDirection.Clockwise,
                IsLargeArc = sweep > 180
            });
            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            arc.Data = geometry;
        }
    }
}
