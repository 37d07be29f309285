using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DependantDetailsPage : ContentPage
    {
        /// <summary>
        /// Page is built only from XAML; no BindingContext is set here.
        /// </summary>
        public DependantDetailsPage()
        {
            // Loads the compiled XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
