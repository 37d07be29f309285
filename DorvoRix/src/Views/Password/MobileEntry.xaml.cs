/*
 * Code-behind for a XAML-defined content view whose only logic is building its markup.
 */
using DorvoRix.Controls;
using DorvoRix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Password
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MobileEntry : ContentView
    {
        public MobileEntry()
        {
            // Builds the XAML children; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
