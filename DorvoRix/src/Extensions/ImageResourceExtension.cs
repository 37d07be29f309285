/*
 * A XAML markup extension that loads an image embedded as a resource in this class's own assembly.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorvoRix.Extensions
{
    /// <summary>
    /// ContentProperty lets XAML give the resource name directly inside the markup extension's
    /// braces.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
                return null;
            // Source must be the full manifest resource name within this assembly.
            return ImageSource.FromResource(Source, typeof(ImageResourceExtension).GetTypeInfo().Assembly);
        }
    }
}
