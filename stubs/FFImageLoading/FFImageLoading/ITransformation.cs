// Stand-in for FFImageLoading.Work.ITransformation (Xamarin.FFImageLoading, not served): the element type
// of CachedImage.Transformations. DorvoRix only lists transformations in XAML; nothing draws bitmaps here.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
