using Newtonsoft.Json;
using Refit;

namespace DorvoRix.Models.Profile
{
    /// <summary>
    /// Both fields go out as integers under camelCase keys.
    /// </summary>
    public class LicensesRequestModel
    {
        [AliasAs("userId")]
        [JsonProperty(PropertyName = "userId")]
        public int UserId { get; set; }
        [AliasAs("licenseType")]
        [JsonProperty(PropertyName = "licenseType")]
        public int LicenseType { get; set; }
    }
}
