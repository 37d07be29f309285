using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Profile
{
    /// <summary>
    /// All fields go out as integers under camelCase keys.
    /// </summary>
    public class LicensesRequestModel
    {
        [AliasAs("userId")]
        [JsonProperty(PropertyName = "userId")]
        public int UserId { get; set; }
        [AliasAs("dependantId")]
        [JsonProperty(PropertyName = "dependantId")]
        public int DependantId { get; set; }
        [AliasAs("licenseType")]
        [JsonProperty(PropertyName = "licenseType")]
        public int LicenseType { get; set; }
    }
}
