// Stand-in for FFImageLoading.Forms.CachedImage (Xamarin.FFImageLoading.Forms, not served): an Image that
// shows its Source (SourceProperty and Aspect come from Xamarin.Forms.Image), plus the loading options
// DorvoRix sets. There is no image cache: the platform shows the source as a plain Image.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public bool DownsampleToViewSize { get; set; }

        public bool FadeAnimationEnabled { get; set; } = true;

        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();
    }
}
