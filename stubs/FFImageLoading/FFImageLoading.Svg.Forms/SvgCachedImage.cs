// Stand-in for FFImageLoading.Svg.Forms.SvgCachedImage (Xamarin.FFImageLoading.Svg.Forms, not served):
// a CachedImage whose Source is an SVG; DorvoRix sets only CachedImage members on it.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
