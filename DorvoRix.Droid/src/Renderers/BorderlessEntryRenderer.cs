/*
 * Registers a renderer for every Xamarin.Forms Entry on Android that removes the native text
 * field's background, zeroes its padding and aligns text to the start edge, centered vertically.
 */
using Android.Content;
using DorvoRix.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(BorderlessEntryRenderer))]
namespace DorvoRix.Droid.Renderers
{
    public class BorderlessEntryRenderer : EntryRenderer
    {
        public BorderlessEntryRenderer() : base(global::Android.App.Application.Context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // Control is null until the native view exists, so styling is skipped in that case.
            if (Control != null)
            {
                Control.SetBackground(null);
                Control.Gravity = Android.Views.GravityFlags.Start | Android.Views.GravityFlags.CenterVertical;
                Control.SetPadding(0, 0, 0, 0);
            }
        }
    }
}
