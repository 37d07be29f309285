/*
 * Holds product information as one HTML string under a PascalCase key.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class ProductInfoDTO
    {
        [AliasAs("ProductInfoHtml")]
        [JsonProperty(PropertyName = "ProductInfoHtml")]
        public string ProductInfoHtml { get; set; }
    }
}
