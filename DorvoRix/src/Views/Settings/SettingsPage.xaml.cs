/*
 * Keeps the KeepLoggedIn switch in step with the stored "StayLoggedIn" preference: each time the
 * page appears, the switch is set from the stored value, and toggling it writes the new state
 * back.
 */
using DorvoRix.Controls;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorvoRix.Views.Settings
{
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A missing key reads as false, so the switch starts off.
            if(Preferences.Get("StayLoggedIn",false))
            {
                KeepLoggedIn.IsOn = true;
            }
            else
            {
                KeepLoggedIn.IsOn = false;
            }
        }

        private void SfSwitch_StateChanged(object sender, SwitchStateChangedEventArgs e)
        {
            // Any value other than true stores false.
            if(e.NewValue == true)
            {
                Preferences.Set("StayLoggedIn", true);
            }
            else
            {
                Preferences.Set("StayLoggedIn", false);
            }
                
        }
    }
}
