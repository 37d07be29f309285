/*
 * A XAML-compiled resource dictionary whose constructor loads the resources declared in its paired
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
[global::Xamarin.Forms.Internals.PreserveAttribute(AllMembers = true)]
[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
public partial class ProfileFormStyles : global::Xamarin.Forms.ResourceDictionary
{
public ProfileFormStyles()
{
// Fills this dictionary from the paired XAML; without this call the dictionary stays empty.
InitializeComponent();
}

}
}
