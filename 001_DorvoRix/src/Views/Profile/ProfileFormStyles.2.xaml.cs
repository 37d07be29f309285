using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileFormStyles : Xamarin.Forms.ResourceDictionary
    {
    }
}
