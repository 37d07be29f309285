/*
 * Response listing programme products; the constructor starts the list empty so it can be
 * enumerated at once. Unlike ProductModel, ProductID here is a string, so moving values between
 * the two types needs a conversion.
 */
using System.Collections.Generic;

namespace DorvoRix.Models.Products
{
    public class SchemeProgrammeProductsReturnModel
    {
        public SchemeProgrammeProductsReturnModel()
        {
            ProgrammeProducts = new List<ProgrammeProductInfo>();
        }
        public List<ProgrammeProductInfo> ProgrammeProducts { get; set; }
    }

    public class ProgrammeProductInfo
    {
        public int ProgrammeId { get; set; }
        public int ProgrammeProducId { get; set; }
        public string ProductID { get; set; }
        public string ProductName { get; set; }
        public string ProductIcon { get; set; }
        public string ProductInfoHtml { get; set; }
        public string ProductTermsHtml { get; set; }
        public string ProductDescriptionHtml { get; set; }
        public string ProductShortDescriptionHtml { get; set; }
    }
}
