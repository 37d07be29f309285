using DorvoRix.Controls;
using DorvoRix.ViewModels.Claims;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FastTrackWindscreenClaimPage : ContentPage
    {
        /// <summary>
        /// Template that wraps the page content in a keyboard-aware view so that inputs stay visible.
        /// </summary>
        internal static ControlTemplate CreateKeyboardTemplate()
        {
            return new ControlTemplate(() =>
            {
                var presenter = new ContentPresenter();

                // ContentPresenter renders the page's own Content, so the page must set Content
                // for anything to show inside this template.
                var stack = new NoResizeStackLayout { Spacing = 0 };
                stack.Children.Add(presenter);

                var keyboardView = new KeyboardView();
                keyboardView.Children.Add(stack);

                return keyboardView;
            });
        }

        internal static BindingBase CreateSelectedReplacementTypeBinding()
        {
            // TwoWay so the picked replacement type flows back into the view model, not only from
            // it.
            return new Binding(
                nameof(FastTrackWindscreenClaimDetailsViewModel.SelectedReplacementType),
                BindingMode.TwoWay);
        }

        internal static BindingBase CreateSubmitClaimCommandBinding()
        {
            // Binds by name against the BindingContext, so the page's BindingContext must be the
            // details view model.
            return new Binding(nameof(FastTrackWindscreenClaimDetailsViewModel.SubmitClaimCommand));
        }

        internal static BindingBase CreateViewModelBinding()
        {
            // "." binds to the BindingContext itself, passing the whole view model on.
            return new Binding(".");
        }
    }
}
