/*
 * Request carrying a product id, sent as productID on both paths.
 */
using Refit;
using Newtonsoft.Json;

namespace DorvoRix.Models.Products
{
    public class ProductInfoRequestModel
    {
        [AliasAs("productID")]
        [JsonProperty(PropertyName = "productID")]
        public string ProductID { get; set; }
    }
}
