/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML, with no logic of its
 * own.
 */
using DorvoRix.ViewModels.Claims;
using DorvoRix.Views.Settings;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewFastTrackClaimPage : ContentPage
    {
        public NewFastTrackClaimPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }

    }
}
