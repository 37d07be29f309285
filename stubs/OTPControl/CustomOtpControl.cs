// Stand-in for OTPControl.CustomOtpControl (OTPControl, not served): the one-time-code input of the
// log-in pages. It holds one Entry for the whole code; SelectedOtp follows the typed text and, set from
// outside, fills the Entry (two-way). The Entry carries the control's StyleId (its x:Name), so the code
// can be typed under the control's name. FillBorderColor and HorizontalSpacing style the real digit boxes
// and are only kept here.
using Xamarin.Forms;

namespace OTPControl
{
    public class CustomOtpControl : ContentView
    {
        public static readonly BindableProperty OtpLengthProperty =
            BindableProperty.Create(nameof(OtpLength), typeof(int), typeof(CustomOtpControl), 6,
                propertyChanged: (bindable, oldValue, newValue) => ((CustomOtpControl)bindable).entry.MaxLength = (int)newValue);

        public static readonly BindableProperty FillBorderColorProperty =
            BindableProperty.Create(nameof(FillBorderColor), typeof(Color), typeof(CustomOtpControl), Color.Default);

        public static readonly BindableProperty HorizontalSpacingProperty =
            BindableProperty.Create(nameof(HorizontalSpacing), typeof(double), typeof(CustomOtpControl), 0d);

        public static readonly BindableProperty SelectedOtpProperty =
            BindableProperty.Create(nameof(SelectedOtp), typeof(string), typeof(CustomOtpControl), string.Empty, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((CustomOtpControl)bindable).entry.Text = (string)newValue);

        private readonly Entry entry;

        public CustomOtpControl()
        {
            entry = new Entry { Keyboard = Keyboard.Numeric, MaxLength = OtpLength };
            entry.TextChanged += (sender, e) => SelectedOtp = e.NewTextValue ?? string.Empty;
            Content = entry;
        }

        public int OtpLength
        {
            get => (int)GetValue(OtpLengthProperty);
            set => SetValue(OtpLengthProperty, value);
        }

        public Color FillBorderColor
        {
            get => (Color)GetValue(FillBorderColorProperty);
            set => SetValue(FillBorderColorProperty, value);
        }

        public double HorizontalSpacing
        {
            get => (double)GetValue(HorizontalSpacingProperty);
            set => SetValue(HorizontalSpacingProperty, value);
        }

        public string SelectedOtp
        {
            get => (string)GetValue(SelectedOtpProperty);
            set => SetValue(SelectedOtpProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(StyleId))
            {
                entry.StyleId = StyleId;
            }
        }
    }
}
