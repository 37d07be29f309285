/*
 * Code-behind for a content view whose constructor only loads the compiled XAML layout, so the
 * view's child elements come from its markup rather than from this class.
 */
using System.Collections.Generic;
using OTPControl;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OTPEntry : ContentView
    {
        List<Label> labels;

        public OTPEntry()
        {
            InitializeComponent();
        }
    }
}
