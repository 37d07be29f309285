/*
 * Describes an image upload tied to a user and a dependant, in two forms. DocumentScanDTO holds
 * the image as a string under imagebase64, while DocumentScanModel_byteArray holds raw bytes under
 * imageByteArray. Newtonsoft writes a byte[] as a base64 string, so both end up as text in JSON,
 * under different keys. Only the first form carries Refit AliasAs names.
 */
using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.DTOs
{
    public class DocumentScanDTO
    {
        [AliasAs("userId")]
        [JsonProperty(PropertyName = "userId")]
        public int UserID { get; set; }

        [AliasAs("dependantId")]
        [JsonProperty(PropertyName = "dependantId")]
        public int DependantId { get; set; }

        [AliasAs("imageType")]
        [JsonProperty(PropertyName = "imageType")]
        public int ImageType { get; set; }

        [AliasAs("imagebase64")]
        [JsonProperty(PropertyName = "imagebase64")]
        public string ImageBase64 { get; set; }
    }

    public class DocumentScanModel_byteArray
    {
        public DocumentScanModel_byteArray()
        {

        }
        [Newtonsoft.Json.JsonProperty("userId")]
        public int UserId { get; set; }
        [Newtonsoft.Json.JsonProperty("dependantId")]
        public int DependantId { get; set; }
        [Newtonsoft.Json.JsonProperty("imageByteArray")]
        public byte[] ImageByteArray { get; set; }
        [Newtonsoft.Json.JsonProperty("imageType")]
        public int ImageType { get; set; }

    }
}
