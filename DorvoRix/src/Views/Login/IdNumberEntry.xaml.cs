using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdNumberEntry : ContentView
    {
        public IdNumberEntry()
        {
            // Builds the XAML-defined view tree, including IdNumber; access neither before this.
            InitializeComponent();
        }
    }
}
