// Stand-in for Xamarin.Forms.Platform.Android's renderers: the base classes that the Android head's renderers
// derive from (EntryRenderer, AppCompat.NavigationPageRenderer) with the members they call, and the renderer that
// every other element gets. A renderer owns the element's native view and follows the element's properties.
using System;
using System.ComponentModel;
using Android.Content;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// This interface keeps only Element, View, SetElement and UpdateLayout, while the
    /// Xamarin.Forms one also has members such as Tracker, ViewGroup, GetDesiredSize and an
    /// ElementChanged event.
    /// </summary>
    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
        void UpdateLayout();
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public static class ContextExtensions
    {
        public static double FromPixels(this Context self, double pixels) => pixels / self.Resources.DisplayMetrics.Density;

        public static float ToPixels(this Context self, double dp) => (float)Math.Round(dp * self.Resources.DisplayMetrics.Density);
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer
        where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public AView View => this;

        public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
            {
                oldElement.PropertyChanged -= OnElementPropertyChanged;
                oldElement.FocusChangeRequested -= OnFocusChangeRequested;
            }
            Element = element;
            if (element != null)
            {
                Platform.SetRenderer(element, this);
                element.PropertyChanged += OnElementPropertyChanged;
                element.FocusChangeRequested += OnFocusChangeRequested;
            }
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) => ElementChanged?.Invoke(this, e);

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        // Focus goes to the native view, and the element learns it from there.
        void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            // This stub reports every focus request as granted and sets IsFocused directly,
            // without moving native focus; Xamarin.Forms asks the Android view for focus, or
            // clears it, and the element's IsFocused follows the view's real focus.
            e.Result = true;
            ((IElementController)Element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, e.Focus);
        }

        // The native views of the element's children are placed where the Forms layout put the children.
        public void UpdateLayout()
        {
            if (Element == null)
                return;
            foreach (var child in ((IElementController)Element).LogicalChildren)
            {
                if (!(child is VisualElement visual) || !(Platform.GetRenderer(visual) is IVisualElementRenderer renderer))
                    continue;
                var bounds = visual.Bounds;
                renderer.View.Layout((int)Context.ToPixels(bounds.X), (int)Context.ToPixels(bounds.Y),
                    (int)Context.ToPixels(bounds.Right), (int)Context.ToPixels(bounds.Bottom));
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => UpdateLayout();

        /// <summary>
        /// Unlike Xamarin.Forms, this only detaches the element from the renderer and does not
        /// dispose the Android view itself.
        /// </summary>
        public void Dispose()
        {
            if (Element != null && Platform.GetRenderer(Element) == this)
                Platform.SetRenderer(Element, null);
            SetElement(null);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected virtual TNativeView CreateNativeControl() => default(TNativeView);

        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null)
                RemoveView(Control);
            Control = control;
            if (control != null)
                AddView(control);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => Control?.Layout(0, 0, r - l, b - t);
    }

    // The renderer of an element that has no renderer of its own.
    public class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context)
        {
        }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context)
        {
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(CreateNativeControl());
            UpdateText();
            Control.Hint = Element.Placeholder;
            UpdateGravity();
        }

        /// <summary>
        /// Only Text, Placeholder and the two text alignments are followed. The Xamarin.Forms
        /// renderer also applies properties such as TextColor, Font, Keyboard, IsPassword and
        /// MaxLength. It also writes text typed into the native view back to Entry.Text, which this
        /// stub never does.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control == null)
                return;
            if (e.PropertyName == Entry.TextProperty.PropertyName)
                UpdateText();
            else if (e.PropertyName == Entry.PlaceholderProperty.PropertyName)
                Control.Hint = Element.Placeholder;
            else if (e.PropertyName == Entry.HorizontalTextAlignmentProperty.PropertyName
                || e.PropertyName == Entry.VerticalTextAlignmentProperty.PropertyName)
                UpdateGravity();
        }

        void UpdateText() => Control.Text = Element.Text ?? "";

        void UpdateGravity()
        {
            global::Android.Views.GravityFlags horizontal;
            switch (Element.HorizontalTextAlignment)
            {
                case TextAlignment.Center: horizontal = global::Android.Views.GravityFlags.CenterHorizontal; break;
                case TextAlignment.End: horizontal = global::Android.Views.GravityFlags.End; break;
                default: horizontal = global::Android.Views.GravityFlags.Start; break;
            }
            global::Android.Views.GravityFlags vertical;
            switch (Element.VerticalTextAlignment)
            {
                case TextAlignment.Start: vertical = global::Android.Views.GravityFlags.Top; break;
                case TextAlignment.End: vertical = global::Android.Views.GravityFlags.Bottom; break;
                default: vertical = global::Android.Views.GravityFlags.CenterVertical; break;
            }
            Control.Gravity = horizontal | vertical;
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    // A NavigationPage: the toolbar on top and the current page's view below it.
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        AndroidX.AppCompat.Widget.Toolbar _toolbar;
        IVisualElementRenderer _pageRenderer;

        public NavigationPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<NavigationPage> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (_toolbar == null)
            {
                _toolbar = new AndroidX.AppCompat.Widget.Toolbar(Context);
                AddView(_toolbar);
            }
            ShowCurrentPage();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == NavigationPage.CurrentPageProperty.PropertyName)
                ShowCurrentPage();
        }

        void ShowCurrentPage()
        {
            var page = Element.CurrentPage;
            if (_pageRenderer != null)
                RemoveView(_pageRenderer.View);
            _pageRenderer = null;
            _toolbar.Title = page?.Title;
            if (page == null)
                return;
            _pageRenderer = Platform.GetRenderer(page) ?? Platform.CreateRendererWithContext(page, Context);
            AddView(_pageRenderer.View);
            if (Width > 0)
                OnLayout(true, Left, Top, Right, Bottom);
        }

        // The toolbar (56 dp) on top when the current page has a navigation bar; the pages fill the rest.
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var page = Element?.CurrentPage;
            // The bar height is fixed at 56 dp here, while Xamarin.Forms takes it from the theme's
            // action bar size.
            int barHeight = page != null && NavigationPage.GetHasNavigationBar(page) ? (int)Context.ToPixels(56) : 0;
            _toolbar?.Layout(0, 0, r - l, barHeight);
            ((IPageController)Element).ContainerArea = new Rectangle(0, Context.FromPixels(barHeight),
                Context.FromPixels(r - l), Context.FromPixels(b - t - barHeight));
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child != _toolbar)
                    child.Layout(0, barHeight, r - l, b - t);
            }
        }
    }
}
