/*
 * Replaces the Android navigation page renderer: after the base layout runs, every child except
 * the toolbar is re-laid out from the top-left corner, so page content overlaps the toolbar.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(NavigationPage), typeof(DorvoRix.Droid.Renderers.TransparentNavigationRenderer))]

namespace DorvoRix.Droid.Renderers
{
    public class TransparentNavigationRenderer : NavigationPageRenderer
    {
        public TransparentNavigationRenderer(Context context) : base(context)
        {
        }

        IPageController PageController => Element;

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            // FromPixels converts pixels to density-independent units, e.g. 1080 px at density 3
            // gives 360.
            PageController.ContainerArea = new Rectangle(0,0,Context.FromPixels(r - l), Context.FromPixels(b - t));


            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);


                // The toolbar keeps the position the base layout gave it.
                if (child is global::AndroidX.AppCompat.Widget.Toolbar)
                {
                    continue;    
                }

                child.Layout(0, 0, r, b);
            }
        }
    }
}
