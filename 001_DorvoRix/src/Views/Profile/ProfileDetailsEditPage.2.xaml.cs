using DorvoRix.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileDetailsEditPage : ContentPage
    {
        private static ControlTemplate CreateKeyboardTemplate()
        {
            return new ControlTemplate(() =>
            {
                var stackLayout = new NoResizeStackLayout { Spacing = 0 };
                // The page's Content is shown here, inside the stack.
                stackLayout.Children.Add(new ContentPresenter());

                var keyboardView = new KeyboardView();
                // A separate name scope keeps names inside the template apart from the page's
                // names.
                NameScope.SetNameScope(keyboardView, new NameScope());
                keyboardView.Children.Add(stackLayout);
                return keyboardView;
            });
        }
    }
}
