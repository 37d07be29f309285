/*
 * Code-behind for a content view whose layout comes wholly from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomLoginEntry : ContentView
    {
        public CustomLoginEntry()
        {
            // Builds the view's children from the compiled XAML markup.
            InitializeComponent();
        }
    }
}
