/*
 * Xamarin.Forms list cell whose layout comes from compiled XAML markup.
 */
#pragma warning disable
namespace DorvoRix.Views.Policy.Templates {
[global::Xamarin.Forms.Xaml.XamlCompilationAttribute (global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
public partial class PolicyListItemTemplate : global::Xamarin.Forms.ViewCell {
	public PolicyListItemTemplate () 
	{
		// Without this call the cell's XAML layout is never loaded, so it stays empty.
		InitializeComponent ();
	}
}
}
