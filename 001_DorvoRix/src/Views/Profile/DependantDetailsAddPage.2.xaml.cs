using DorvoRix.Controls;
using DorvoRix.ViewModels.Profile;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Profile
{
    public partial class DependantDetailsAddPage : ContentPage
    {
        private static View CreateKeyboardTemplateContent()
        {
            // The ContentPresenter is where the page's own content appears once this view is used
            // as a control template.
            var presenter = new ContentPresenter();

            var stack = new NoResizeStackLayout
            {
                Spacing = 0
            };
            stack.Children.Add(presenter);

            // The presenter and stack are nested inside the KeyboardView, which is the returned
            // root.
            var keyboard = new KeyboardView();
            keyboard.Children.Add(stack);

            return keyboard;
        }
    }
}
