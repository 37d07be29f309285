/*
 * Makes a Label act as a radio-style indicator by switching its TextColor between two bindable
 * colors according to a bindable IsChecked flag. A change to IsChecked runs the static callback,
 * which calls UpdateColors on that instance. Changing CheckedColor or UncheckedColor alone does
 * not recolor the text; it only shows after IsChecked next changes.
 */
using Xamarin.Forms;

namespace DorvoRix.CustomControls
{
    public class CustomAdminRadioButton : Label
    {
        /// <summary>
        /// The callback fires only when the value actually changes, so a button left at its default
        /// false never has UncheckedColor applied.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(
                propertyName: nameof(IsChecked),
                returnType: typeof(bool),
                declaringType: typeof(CustomAdminRadioButton),
                defaultValue: false,
                propertyChanged: OnIsCheckedChanged);

        /// <summary>
        /// Both colors default to Transparent, so a color left unset hides the text once it is
        /// applied.
        /// </summary>
        public static readonly BindableProperty UncheckedColorProperty =
             BindableProperty.Create(
                 propertyName: nameof(UncheckedColor),
                 returnType: typeof(Color),
                 declaringType: typeof(CustomAdminRadioButton),
                 defaultValue: Color.Transparent);

        public static readonly BindableProperty CheckedColorProperty =
             BindableProperty.Create(
                 propertyName: nameof(CheckedColor),
                 returnType: typeof(Color),
                 declaringType: typeof(CustomAdminRadioButton),
                 defaultValue: Color.Transparent);

        public Color CheckedColor
        {
            get { return (Color)(GetValue(CheckedColorProperty)); }
            set { SetValue(CheckedColorProperty, value); }
        }

        public Color UncheckedColor
        {
            get { return (Color)(GetValue(UncheckedColorProperty)); }
            set { SetValue(UncheckedColorProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The type check keeps the callback from acting on any other bindable object.
            if (bindable is CustomAdminRadioButton _this)
            {
                _this.UpdateColors();
            }
        }

        protected void UpdateColors()
        {
            // The early return stops the unchecked color from overwriting the checked one.
            if (IsChecked)
            {
                TextColor = CheckedColor;
                return;
            }

            TextColor = UncheckedColor;
        }
    }
}
