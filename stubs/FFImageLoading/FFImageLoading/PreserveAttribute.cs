// Stand-in for FFImageLoading.PreserveAttribute (Xamarin.FFImageLoading, not served): the linker hint
// DorvoRix puts on its view models; it only carries its flag.
using System;

namespace FFImageLoading
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }
}
