/*
 * Holds About Us content as one HTML string; Preserve keeps its members from being stripped by the
 * Xamarin linker.
 */
using DorvoRix.Models.DTOs;
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.About
{
    [Preserve(AllMembers = true)]
    public class AboutUsModel
    {
        public string AboutUsHtml { get; set; }
    }
}
