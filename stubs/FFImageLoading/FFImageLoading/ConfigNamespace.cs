// Stand-in for the FFImageLoading.Config namespace (Xamarin.FFImageLoading, not served): DorvoRix imports
// it and uses nothing from it, so it holds one internal type only to exist.
namespace FFImageLoading.Config
{
    internal static class FfConfigNamespaceAnchor
    {
    }
}
