// Stand-in for Xamarin.Forms.Platform.Android's Platform: the renderer of each element shown, kept on the element
// (which is then platform-enabled), created from the registered renderers (ExportRenderer) or the default one.
using Xamarin.Forms.Internals;
using Context = Android.Content.Context;

namespace Xamarin.Forms.Platform.Android
{
    public class Platform
    {
        public static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer",
            typeof(IVisualElementRenderer), typeof(Platform), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                if (bindable is VisualElement view)
                    view.IsPlatformEnabled = newValue != null;
            });

        public static IVisualElementRenderer GetRenderer(VisualElement bindable) =>
            (IVisualElementRenderer)bindable.GetValue(RendererProperty);

        public static void SetRenderer(VisualElement bindable, IVisualElementRenderer value) =>
            bindable.SetValue(RendererProperty, value);

        // The registered renderer of the element's type (ExportRenderer), else the default one.
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context)
                ?? new DefaultRenderer(context);
            renderer.SetElement(element);
            return renderer;
        }
    }
}
