/*
 * Code-behind for a list cell whose layout is defined in build-compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Settings.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingTemplate : ViewCell
    {
        public SettingTemplate()
        {
            // Builds the cell's views from the XAML; without this call the cell shows nothing.
            InitializeComponent();
        }
    }
}
