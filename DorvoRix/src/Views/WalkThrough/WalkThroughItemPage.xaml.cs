/*
 * Code-behind for a reusable content view whose XAML layout is compiled at build time.
 */
using Syncfusion.SfRotator.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.WalkThrough
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkThroughItemPage : ContentView
    {
        public WalkThroughItemPage()
        {
            // Builds the XAML-defined children; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
