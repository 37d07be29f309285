/*
 * One walkthrough slide: image path, header, body text, a background gradient string and a
 * Xamarin.Forms View to place in the rotator.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.WalkThrough
{
    [Preserve(AllMembers = true)]
    public class WalkThroughModel
    {
        public string ImagePath { get; set; }
        public string Header { get; set; }
        public string Content { get; set; }
        public View RotatorItem { get; set; }
        public string DynamicBackgroundGradient { get; set; }
    }
}
