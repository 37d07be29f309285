using System.CodeDom.Compiler;
using System.Diagnostics;
using Xamarin.Forms;

namespace DorvoRix.Views.Profile
{
    public partial class ProfileDetailsPage : ContentPage
    {
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0"), DebuggerNonUserCode]
		private void __InitComponentRuntime()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ProfileDetailsPage));
			ProfileHeaderImage = this.FindByName<FFImageLoading.Forms.CachedImage>("ProfileHeaderImage");
			picture = this.FindByName<Xamarin.Forms.Image>("picture");
			ProfileEditLabel = this.FindByName<Xamarin.Forms.Label>("ProfileEditLabel");
		}
    }
}
