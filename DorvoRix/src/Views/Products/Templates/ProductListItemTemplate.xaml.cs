/*
 * A list-row cell whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace DorvoRix.Views.Products.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductListItemTemplate : ViewCell
    {
        public ProductListItemTemplate()
        {
            // Builds the views declared in the XAML.
            InitializeComponent();
        }
    }
}
