/*
 * Display data for one product, with HTML fragments for its info, terms and descriptions. Preserve
 * keeps every member from being stripped by the linker.
 */
using Xamarin.Forms.Internals;

namespace DorvoRix.Models.Products
{
    [Preserve(AllMembers = true)]

    public class ProductModel
    {
        public int ProgrammeId { get; set; }
        public int ProgrammeProducId { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductIcon { get; set; }
        public string ProductInfoHtml { get; set; }
        public string ProductTermsHtml { get; set; }
        public string ProductDescriptionHtml { get; set; }
        public string ProductShortDescriptionHtml { get; set; }
    }
}
