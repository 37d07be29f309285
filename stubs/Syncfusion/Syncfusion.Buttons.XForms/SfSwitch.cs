// Stand-in for Syncfusion.Buttons.XForms' SfSwitch and its settings types (not served): only the members
// DorvoRix uses. IsOn binds two-way, a change raises StateChanged and moves to the "On"/"Off" visual state,
// and a tap toggles it. It draws nothing.
using System;
using Syncfusion.Licensing;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfSwitch : ContentView
    {
        public static readonly BindableProperty IsOnProperty =
            BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SfSwitch), (bool?)false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SfSwitch)b).OnIsOnChanged((bool?)n));

        public static readonly BindableProperty AllowIndeterminateStateProperty =
            BindableProperty.Create(nameof(AllowIndeterminateState), typeof(bool), typeof(SfSwitch), false);

        public static readonly BindableProperty VisualTypeProperty =
            BindableProperty.Create(nameof(VisualType), typeof(VisualType), typeof(SfSwitch), VisualType.Material);

        /// <summary>
        /// These settings are only held here, so no colour from them reaches the screen.
        /// Syncfusion's switch paints its thumb and track with them.
        /// </summary>
        public static readonly BindableProperty SwitchSettingsProperty =
            BindableProperty.Create(nameof(SwitchSettings), typeof(SwitchSettings), typeof(SfSwitch), null);

        public event EventHandler<SwitchStateChangedEventArgs> StateChanged;

        public SfSwitch()
        {
            LicenseNotice.ControlCreated();
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => IsOn = IsOn != true;
            GestureRecognizers.Add(tap);
        }

        public bool? IsOn
        {
            get => (bool?)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        public bool AllowIndeterminateState
        {
            get => (bool)GetValue(AllowIndeterminateStateProperty);
            set => SetValue(AllowIndeterminateStateProperty, value);
        }

        public VisualType VisualType
        {
            get => (VisualType)GetValue(VisualTypeProperty);
            set => SetValue(VisualTypeProperty, value);
        }

        public SwitchSettings SwitchSettings
        {
            get => (SwitchSettings)GetValue(SwitchSettingsProperty);
            set => SetValue(SwitchSettingsProperty, value);
        }

        void OnIsOnChanged(bool? value)
        {
            VisualStateManager.GoToState(this, value == true ? "On" : "Off");
            StateChanged?.Invoke(this, new SwitchStateChangedEventArgs(value));
        }
    }

    public class SwitchStateChangedEventArgs : EventArgs
    {
        internal SwitchStateChangedEventArgs(bool? newValue)
        {
            NewValue = newValue;
        }

        public bool? NewValue { get; }
    }

    /// <summary>
    /// Only Material is defined in this stub. Syncfusion's VisualType also lists other looks, such
    /// as Cupertino.
    /// </summary>
    public enum VisualType
    {
        Material
    }

    /// <summary>The colours of the switch in one state.</summary>
    public abstract class SwitchSettings : BindableObject
    {
        public static readonly BindableProperty ThumbBorderColorProperty =
            BindableProperty.Create(nameof(ThumbBorderColor), typeof(Color), typeof(SwitchSettings), Color.Default);

        public static readonly BindableProperty ThumbColorProperty =
            BindableProperty.Create(nameof(ThumbColor), typeof(Color), typeof(SwitchSettings), Color.Default);

        public static readonly BindableProperty TrackBorderColorProperty =
            BindableProperty.Create(nameof(TrackBorderColor), typeof(Color), typeof(SwitchSettings), Color.Default);

        public static readonly BindableProperty TrackColorProperty =
            BindableProperty.Create(nameof(TrackColor), typeof(Color), typeof(SwitchSettings), Color.Default);

        public Color ThumbBorderColor
        {
            get => (Color)GetValue(ThumbBorderColorProperty);
            set => SetValue(ThumbBorderColorProperty, value);
        }

        public Color ThumbColor
        {
            get => (Color)GetValue(ThumbColorProperty);
            set => SetValue(ThumbColorProperty, value);
        }

        public Color TrackBorderColor
        {
            get => (Color)GetValue(TrackBorderColorProperty);
            set => SetValue(TrackBorderColorProperty, value);
        }

        public Color TrackColor
        {
            get => (Color)GetValue(TrackColorProperty);
            set => SetValue(TrackColorProperty, value);
        }
    }

    public class MaterialSwitchSettings<TState> : SwitchSettings
    {
    }

    public class OnState
    {
    }

    public class OffState
    {
    }
}
