/*
 * Newtonsoft serializes this panic request body. UserId and ProductId go out as JSON numbers and
 * are 0 if unset, while Lat and Lng are strings that the caller must format.
 */
using Newtonsoft.Json;

namespace DorvoRix.Models.DTOs
{
    public class PanicRequest
    {
        [JsonProperty("userId")]
        public int UserId { get; set; }        

        [JsonProperty("idNumber")]
        public string IdNumber { get; set; }

        [JsonProperty("mobileNumber")]
        public string MobileNumber { get; set; }
        
        [JsonProperty("productId")]
        public int ProductId { get; set; }

        [JsonProperty("lat")]
        public string Lat { get; set; }

        [JsonProperty("lng")]
        public string Lng { get; set; }

        [JsonProperty("tenantId")]
        public string TenantId { get; set; }
    }
}
